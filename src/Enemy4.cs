using UnityEngine;

/// <summary>
/// Walker that patrols only after EnemyCheck has seen the player, and stands still while
/// EnemyRestraint holds the player.
/// </summary>
public class Enemy4 : MonoBehaviour
{
    public EnemyRestraint er;

    public float speed;

    public Rigidbody2D rb;

    public bool LR;

    public EnemyCollision coll;

    public EnemyCheck check;

    public Animator anim;

    void Update()
    {
        if (!er.follow)
        {
            if (check.PCheck)
            {
                // A touch of ground or another enemy turns the walker once: isOnn is cleared
                // here, and only the sensor's next contact report sets it again.
                if (coll.isOnn)
                {
                    LR = !LR;
                    coll.isOnn = false;
                }

                int goright = -1;

                if (LR)
                {
                    goright = 1;
                    // The sprite is mirrored to match the direction of travel.
                    transform.localScale = new Vector2(-1, 1);
                }
                else
                {
                    transform.localScale = new Vector2(1, 1);
                }

                // Vertical velocity is kept so gravity still acts.
                rb.velocity = new Vector2(goright * speed, rb.velocity.y);

                anim.SetBool("walk", true);
            }
        }
        else
        {
            //緊縛されたら動かない
            rb.velocity = new Vector2(0, rb.velocity.y);

            anim.SetBool("walk", false);

            // This is called every held frame and sets grabbed in EnemyRestraint.
            er.OnIdle();
        }
    }
}
