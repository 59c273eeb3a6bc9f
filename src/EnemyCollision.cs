/*
 * Raises isOnn while a Ground- or Enemy-tagged collider stays in this trigger and lowers it when
 * either leaves. Leaving one while still inside another clears it until the next stay report.
 */
using UnityEngine;

public class EnemyCollision : MonoBehaviour
{
    string ground = "Ground";

    string enemy = "Enemy";

    public bool isOnn;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == ground)
        {
            isOnn = true;
        }

        if (collision.tag == enemy)
        {
            isOnn = true;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == ground || collision.tag == enemy) // 地面との判定
        {
            isOnn = false;
        }
    }
}
