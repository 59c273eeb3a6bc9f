/*
 * Moving dust that travels one way at speed and fires a tamaL or tamaR shot each time TutibokoriLR
 * runs. It destroys itself when the boss is dead, when either side probe touches whatIsGround, or
 * once attackCount reaches desCount.
 */
using UnityEngine;

public class KemuriIdou : MonoBehaviour
{
    public float speed;

    public int attackCount;
    public Transform attackPointL, attackPointR;
    public bool isFlipL, isFlipR;
    public float checkRadius;
    public LayerMask whatIsGround;

    public bool leftWard;

    public GameObject tamaL, tamaR;

    public int desCount = 3;

    Rigidbody2D rb;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        if (BossHealth.health <= 0)
        {
            Destroy(gameObject);
        }

        // The probes are refreshed each frame before moving, so TutibokoriLR reads the latest
        // results.
        isFlipL = Physics2D.OverlapCircle(attackPointL.position, checkRadius, whatIsGround);
        isFlipR = Physics2D.OverlapCircle(attackPointR.position, checkRadius, whatIsGround);

        if (leftWard)
        {
            transform.localScale = new Vector2(1, 1);

            rb.velocity = new Vector2(-speed, rb.velocity.y);
        }

        else
        {
            transform.localScale = new Vector2(-1, 1);

            rb.velocity = new Vector2(speed, rb.velocity.y);
        }

        if (isFlipL || isFlipR)
        {
            Destroy(gameObject);
        }

        // With desCount 3, the third TutibokoriLR call leads to destruction on the next Update.
        if(attackCount >= desCount)
        {
            Destroy(gameObject);
        }
    }

    public void TutibokoriLR()
    {
        attackCount++;

        // The call counts even when a probe touches ground and no shot is spawned.
        if(!isFlipL && !isFlipR)
        {
            if (leftWard)
            {
                Instantiate(tamaL, transform.position, Quaternion.identity);
            }

            else
            {
                Instantiate(tamaR, transform.position, Quaternion.identity);
            }
        }
    }
}
