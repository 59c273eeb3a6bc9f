using UnityEngine;

public class HitChecker : MonoBehaviour
{
    string ground = "Ground";

    public bool isGroundHit;

    /// <summary>
    /// isGroundHit is true while this trigger touches a Ground collider.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        OnTriggerStay2D(collision);
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == ground)
        {
            isGroundHit = true;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == ground)
        {
            isGroundHit = false;
        }
    }
}
