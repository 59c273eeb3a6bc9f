/*
 * Drives a falling ball straight down at speed each frame; when its trigger touches a Player- or
 * Ground-tagged collider it plays dropSE through GManager, spawns the effect at ballPoint and
 * destroys itself.
 */
using UnityEngine;

public class EkitaiBall : MonoBehaviour
{
    public float speed;
    public Animator anim;
    public Rigidbody2D rb;
    public AudioClip dropSE;
    public GameObject effect;
    public Transform ballPoint;
    void Start()
    {
        
    }

    void Update()
    {
        rb.velocity = new Vector2(0, -speed);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") || collision.CompareTag("Ground"))
        {
            GManager.instance.PlaySE(dropSE);
            Instantiate(effect, ballPoint.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
