/*
 * Launches a projectile with a fixed velocity at start and removes it after 2 seconds. On touching
 * the player or a Hosyoku-tagged object, it starts its "des" animation and is destroyed 0.1
 * seconds later.
 */
using UnityEngine;

public class Enemy7Ball : MonoBehaviour
{
    public GameObject phit1;

    public float speed;

    public float upSpeed;

    public AudioClip hitSE;

    public Rigidbody2D rb;
    public CircleCollider2D cc;

    public Animator anim;

    private void Start()
    {
        // The x part is negated, so a positive speed sends the ball toward negative x.
        rb.velocity = new Vector2(-speed, upSpeed);
        Destroy(gameObject, 2);
    }

    // Update is called once per frame
    void Update()
    {

    }

    //当たり判定
    private void OnTriggerEnter2D(Collider2D collision)
    {
        //当たった時の処理
        if (collision.CompareTag("Player") || collision.CompareTag("Hosyoku"))
        {
            Destroy(gameObject, 0.1f);
            anim.SetBool("des", true);
        }
        else if (collision.CompareTag("Enemy") || collision.CompareTag("Muteki"))
        {
            return;
        }
    }
    /// <summary>
    /// Plays hitSE, spawns phit1 where the ball is and stops its motion.
    /// </summary>
    public void OnBallDestroy()
    {
        print("22222grefwanrgrtreeggg");

        GManager.instance.PlaySE(hitSE);

        Instantiate(phit1, transform.position, Quaternion.identity);

        rb.velocity = Vector3.zero;
    }
}
