/*
 * Makes a platform start falling down seconds after the player touches it, by switching its
 * Rigidbody2D from kinematic to dynamic.
 */
using UnityEngine;

public class OtiruYuka : MonoBehaviour
{
    public float speed = 4f;
    public float down = 0.5f;
    public Rigidbody2D rb;
    
    void Start()
    {
        
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag.Equals("Player"))
        {
            Invoke("DropPlatform", down);
        }
    }

    void DropPlatform()
    {
        rb.isKinematic = false;
    }
}
