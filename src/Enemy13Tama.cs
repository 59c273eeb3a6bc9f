/*
 * A bouncing shot. Start launches it with startSpeed sideways and jumppower upward and schedules
 * its destruction after 10 seconds. Each Update tests four circles against whatIsGround, pushes
 * the shot away from side walls, forces it down off ceilings, and counts each landing as a bounce
 * that launches it up again. After destroycount bounces, or on touching the player or a
 * Hosyoku-tagged object, TamaDestroy spawns effect and bakuha and removes it.
 */
using UnityEngine;

public class Enemy13Tama : MonoBehaviour
{
    public bool leftWard = true;
    public GameObject bakuha;
    public float speed;
    public float startSpeed;
    public float jumppower;

    public Rigidbody2D rb;

    public bool bound;
    public bool IsGround;
    public bool IsFlipL;
    public bool IsFlipR;
    public bool IsCeiling;

    public Transform groundCheck;
    public Transform flipCheckL;
    public Transform flipCheckR;
    public Transform ceilingCheck;
    public float checkRadius;
    public LayerMask whatIsGround;

    public Animator anim;

    //向いている方向
    public int flipx;

    public int boundCount;
    public int destroycount = 5;

    public GameObject effect;
    public Transform ballPoint;
    // Start is called before the first frame update
    void Start()
    {
        rb.velocity = new Vector2(startSpeed, jumppower);
        Destroy(gameObject, 10f);
    }

    // Update is called once per frame
    void Update()
    {
        //Tilemapのgroundに触れているという判定が出たらtrueを返す
        IsGround = Physics2D.OverlapCircle(groundCheck.position, checkRadius, whatIsGround);
        IsFlipL = Physics2D.OverlapCircle(flipCheckL.position, checkRadius, whatIsGround);
        IsFlipR = Physics2D.OverlapCircle(flipCheckR.position, checkRadius, whatIsGround);
        IsCeiling = Physics2D.OverlapCircle(ceilingCheck.position, checkRadius, whatIsGround);

        //前方に地面があったら反対方向へ動く
        if (IsFlipL)
        {
            // A left-side hit sets +speed and a right-side hit sets -speed. If both probes touch,
            // the right one runs last and wins.
            rb.velocity = new Vector2(speed, rb.velocity.y);
        }

        //前方に地面があったら反対方向へ動く
        if (IsFlipR)
        {
            rb.velocity = new Vector2(-speed, rb.velocity.y);
        }

        if (IsCeiling)
        {
            // Example: jumppower 8 sets vertical velocity to -4, sending the shot back down at
            // half the launch speed.
            rb.velocity = new Vector2(rb.velocity.x, -jumppower / 2);
        }

        //もし空中にいたらboundをactiveに
        if (IsGround == false)
        {
            // bound marks that the shot has left the ground, so each landing is counted once and
            // not on every frame spent touching it.
            bound = true;
        }

        //boundがactiveかつ地面にぶつかったら
        if (bound && IsGround)
        {
            //boundをinactiveに
            bound = false;

            Bound();
        }

        // With destroycount 5, the fifth landing destroys the shot in the same Update, since Bound
        // has just raised the count.
        if (boundCount >= destroycount)
        {
            TamaDestroy();
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") || collision.CompareTag("Hosyoku"))
        {
            TamaDestroy();
        }
    }

    public void Bound()
    {
        Instantiate(effect, ballPoint.position, Quaternion.identity);
        bound = false;
        boundCount = boundCount + 1;
        rb.velocity = new Vector2(rb.velocity.x, jumppower);
    }

    public void TamaDestroy()
    {
        Instantiate(effect, transform.position, Quaternion.identity);
        Instantiate(bakuha, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
