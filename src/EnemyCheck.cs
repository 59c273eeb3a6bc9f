/*
 * Sets PCheck when a Player-tagged collider enters or stays in this trigger; nothing here clears
 * it, so it stays true afterwards.
 */
using UnityEngine;

public class EnemyCheck : MonoBehaviour
{
    string player = "Player";

    public bool PCheck;

    void Start()
    {
        
    }

    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == player)
        {
            PCheck = true;
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == player)
        {
            PCheck = true;
        }
    }
}
