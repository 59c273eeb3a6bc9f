/*
 * Moves at a fixed (xSpeed, ySpeed) each physics step and destroys itself after about 2 seconds.
 * On touching an "Enemy" or "Boss" trigger, it plays hitSE through GManager and is destroyed.
 */
using UnityEngine;

public class PBullet : MonoBehaviour
{
    public float xSpeed;
    public float ySpeed;

    public AudioClip hitSE;

    Animator anim;
    Rigidbody2D rb;

    float bulletCount;
    
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Age builds up in Update from frame time while FixedUpdate reads it, so the lifetime
        // check runs at the physics rate.
        bulletCount += Time.deltaTime;
    }

    private void FixedUpdate()
    {
        if(bulletCount <= 2.0f)
        {
            rb.velocity = new Vector2(xSpeed, ySpeed);
        }
        else
        {
            DestroyBullet();
        }
    }
    
    private void DestroyBullet()
    {
        Destroy(gameObject);
    }
    
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy") || collision.CompareTag("Boss"))
        {
            GManager.instance.PlaySE(hitSE);
            DestroyBullet();
        }
    }
}
