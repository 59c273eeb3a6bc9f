/*
 * Drives a ground enemy that patrols left and right and, on spotting the player, moves into a
 * shockwave attack, a charge and a landing bounce. Each Update reads ground contact, turns around
 * when coll reports a wall, picks a horizontal speed from the attack flags, and while check.PCheck
 * is set starts Attack1 or arms and fires a landing bounce. When er.follow is set, it clears every
 * flag and animator bool, resets PCheck and calls er.OnIdle instead. Attack1, Attack2 and Bound
 * keep the attack1 and attack2 fields in step with the animator bools of the same names.
 */
using UnityEngine;

public class Enemy10 : MonoBehaviour
{
    //移動速度
    public EnemyRestraint er;

    public float speed;
    public float speed2 = 4f;
    public float speed3 = 8f;
    public float jumppower;

    public Rigidbody2D rb;
    public bool LR;

    public EnemyCollision coll;
    public EnemyCheck check;

    public bool attack1;
    public bool attack2;
    public bool bound;
    public bool IsGround;
    public bool idou;

    public Transform groundCheck;
    public float checkRadius;
    public LayerMask whatIsGround;

    public Animator anim;

    // Update is called once per frame
    void Update()
    {
        IsGround = Physics2D.OverlapCircle(groundCheck.position, checkRadius, whatIsGround);

        if (er.follow == false)
        {
            //壁(Enemy)にあたったら向き変更
            if (coll.isOnn && !attack2)
            {
                // Clearing isOnn consumes the report, so one contact causes one turn. During a
                // charge (attack2) the enemy keeps its direction.
                LR = !LR;
                coll.isOnn = false;
            }

            int flipx = -1;
            if (LR)
            {
                //左向きになる
                flipx = 1;
                transform.localScale = new Vector2(-1, 1);
            }
            else 
            {
                transform.localScale = new Vector2(1, 1);
            }

            // Speed priority runs as follows: a charge wins, then a pending bounce stops
            // horizontal motion, then speed2 once idou is set and no attack is running, else the
            // base speed. Example: LR true with attack2 gives velocity.x = 1 * 8.
            if (attack2)
            {
                //突進
                rb.velocity = new Vector2(flipx * speed3, rb.velocity.y);
            }
            else if (bound)
            {
                rb.velocity = new Vector2(0, rb.velocity.y);
            }
            else if (idou && !attack1 && !attack2 && !bound)
            {
                //追いかける
                rb.velocity = new Vector2(flipx * speed2, rb.velocity.y);
            }
            else
            {
                //追いかける
                rb.velocity = new Vector2(flipx * speed, rb.velocity.y);
            }


            
            if (check.PCheck)
            {
                //接触したら止まり、攻撃

                if (!attack1 && !attack2)
                {
                    Attack1();//衝撃波攻撃
                    // This class never clears idou, so after the first sighting the enemy uses
                    // speed2 whenever it is not attacking.
                    idou = true;
                }


                // bound records that the enemy left the ground, so the landing that follows fires
                // Bound once.
                if (!IsGround)//空中にいたら地上にいる時にバウンドする
                {
                    bound = true;
                }

                if (bound && IsGround)
                {
                    bound = false;
                    Bound();//地面にぶつかった時バウンド攻撃
                    return;
                }
            }
        }
        else
        {
            rb.velocity = new Vector2(0, rb.velocity.y);
            anim.SetBool("attack1", false);
            anim.SetBool("attack2", false);
            anim.SetBool("bound", false);

            attack1 = false;
            attack2 = false;
            bound = false;

            check.PCheck = false;

            er.OnIdle();

            return;
        }



    }

    public void Attack1()
    {
        anim.SetBool("attack1", true);
        anim.SetBool("bound", false);
        anim.SetBool("attack2", false);
        attack1 = true;
        attack2 = false;
    }

    public void Attack2()
    {
        anim.SetBool("attack1", false);
        anim.SetBool("bound", false);
        anim.SetBool("attack2", true);
        attack1 = false;
        attack2 = true;
        rb.velocity = new Vector2(rb.velocity.x, jumppower);
    }

    public void Bound()
    {
        anim.SetBool("attack1", false);
        anim.SetBool("bound", true);
        anim.SetBool("attack2", false);
        attack1 = true;
        attack2 = false;
        bound = false;
    }
}
