/*
 * Looks for the player in a box around boxpoint and, once found, holds them. Each frame of a hold,
 * it pins the player's position transform to this body, calls the player's OnRestraint, turns to
 * face them and advances a timer through three stages. The flags kt1 to kt3 drive the animator's
 * kousoku bools, and stage three sets player health to 0. After ktime3 the cycle restarts if
 * OnIdle has set grabbed, and the hold ends when the player's aboutMissing flag is set.
 */
using UnityEngine;

public class EnemyRestraint : MonoBehaviour
{
    // 0 feild→kouso1→kousoku2→kousoku3→idle

    // 0 idle

    public float ktime1 = 8.25f;

    public float ktime2 = 13f;

    public float ktime3 = 20f;

    public float juuryoku1 = 4f;

    public float juuryoku2 = 4f;

    public Rigidbody2D rb;

    public Animator anim;

    public SpriteRenderer sr;

    /// <summary>
    /// True while the player is held; in this class it is set by the box check and cleared only by
    /// ReleaseRestraint.
    /// </summary>
    public bool follow;

    /// <summary>
    /// Seconds since the hold began; reset to 0 whenever nothing is held and when the kt4 stage
    /// restarts the cycle.
    /// </summary>
    public float kousokuTime;

    public bool kt1;

    public bool kt2;

    public bool kt3;

    public bool kt4;

    public float rayDist;

    public float juuryoku3;

    /// <summary>
    /// Set by OnIdle and never cleared in this class, so once set, every later kt4 stage restarts
    /// the cycle.
    /// </summary>
    public bool grabbed;

    public float speed;

    RaycastHit2D grabcheck;

    public LayerMask grab;

    /// <summary>
    /// Full width and height of the detection box, centred on boxpoint.
    /// </summary>
    public Vector2 saizu;

    public Transform boxpoint;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (tag == "Enemy" || tag == "SekikaBullet")
        {
            if (!follow && tag != "Dead")
            {
                // This is a global Physics2D setting, so it also affects every other query in the
                // scene from then on.
                Physics2D.queriesStartInColliders = false;

                // The box has angle 0 and uses the grab layer mask; any Player-tagged collider
                // among the results starts the hold.
                foreach (Collider2D c in Physics2D.OverlapBoxAll(boxpoint.position, saizu, 0f, grab))
                {
                    if (c.CompareTag("Player"))
                    {
                        follow = true;
                    }
                }
            }
        }

        if (follow)
        {
            // Writing this each frame keeps the transform held as playerPos at this body's
            // position for the whole hold.
            Reference.refe.playerPos.position = rb.position;

            follow = true;

            // Called every frame of the hold, not just once.
            Reference.refe.pr.OnRestraint();

            gameObject.layer = LayerMask.NameToLayer("Muteki"); // ムテキレイヤーに切り替える(プレイヤーの攻撃判定を付ける)

            if (rb.position.x < Reference.refe.player.transform.position.x)
            {
                transform.localScale = new Vector2(-1f, 1f);
            }
            else if (rb.position.x > Reference.refe.player.transform.position.x)
            {
                transform.localScale = new Vector2(1f, 1f);
            }

            kousokuTime += Time.deltaTime; // 緊縛されてからの時間のカウント

            // kt4 is reached after ktime3. With grabbed set, the timer drops to 0 and the
            // low-range branch below puts the stage back to kt1 in the same frame. Without it, the
            // stage animations are cleared and the timer keeps running.
            if (kt4)
            {
                if (grabbed)
                {
                    kousokuTime = 0f;

                    OnRestraint();
                }
                else
                {
                    anim.SetBool("kousoku1", false);
                }

                anim.SetBool("kousoku2", false);
                anim.SetBool("kousoku3", false);
            }

            // This is checked before the range chain: at 21 seconds with default bounds, kt3 is
            // cleared and kt4 set, and none of the ranges below match, so no stage animation is
            // set that frame.
            if (kousokuTime >= ktime3)
            {
                kt3 = false;
                kt4 = true;
            }

            // With default bounds, at 10 seconds the middle range matches, kt1 falls and kt2
            // rises, so the kt2 branch below sets kousoku2.
            if (kousokuTime >= ktime2 && kousokuTime < ktime3)
            {
                kt2 = false;
                kt3 = true;
            }
            else if (kousokuTime >= ktime1 && kousokuTime < ktime2)
            {
                kt1 = false;
                kt2 = true;
            }
            else if(kousokuTime< ktime1)
            {
                kt3 = false;
                kt4 = false;
                kt1 = true;
            }

            if (kousokuTime <= 0f)
            {
                OnRestraint();
            }

            // The release check runs before the animator branch, so on the release frame the stage
            // bool set below is left for the cooldown branch of the next frame to clear.
            if (Reference.refe.pr.aboutMissing)
            {
                ReleaseRestraint(); //緊縛解除
            }

            if (kt1)
            {
                anim.SetBool("kousoku3", false);
                anim.SetBool("kousoku1", true);
            }
            else if (kt2)
            {
                anim.SetBool("kousoku1", false);
                anim.SetBool("kousoku2", true);
            }
            else if (kt3)
            {
                anim.SetBool("kousoku2", false);
                anim.SetBool("kousoku3", true);

                // Runs every frame that the hold stays in stage three.
                PlayerHealth.health = 0;
            }
        }
        else // クールタイム
        {
            // Holding the timer at zero between holds makes each new hold enter the lowest range
            // on its first frame.
            kousokuTime = 0f;

            anim.SetBool("kousoku1", false);
            anim.SetBool("kousoku2", false);
            anim.SetBool("kousoku3", false);
        }
    }

    public void OnIdle()
    { // 緊縛後の休憩時間 緊縛が解除されるまで続く
        // Enemy4 and Enemy9 call this every frame of a hold.
        grabbed = true;
    }

    /// <summary>
    /// Editor preview of the detection box, drawn in translucent green.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = new Color(0f, 1f, 0f, 0.5f);
        Gizmos.DrawCube(boxpoint.position, saizu);
    }

    public void OnRestraint() //拘束
    {

        if (Restart.voice >= 1)
        {
            // RandomYarareSE picks one of these six clips; with voice off, only kousoku1SE plays.
            GManager.instance.RandomYarareSE(GManager.instance.yarare1SE, GManager.instance.yarare2SE, GManager.instance.yarare3SE, GManager.instance.yarare4SE, GManager.instance.yarare5SE, GManager.instance.yarare6SE);
        }

        GManager.instance.PlaySE(GManager.instance.kousoku1SE);
    }

    /// <summary>
    /// Unlike most of the methods below, both clips here play only when Restart.voice is at least
    /// 1.
    /// </summary>
    public void OnRestraint2() //拘束
    {
        if (Restart.voice >= 1)
        {
            GManager.instance.PlaySE(GManager.instance.kousoku1SE);
        }

        if (Restart.voice >= 1)
        {
            GManager.instance.PlaySE(GManager.instance.yarare2SE);
        }
    }

    /// <summary>
    /// Each sound method from here on plays its effect clip (kousoku1SE, kousoku2SE, suraimu1SE or
    /// sekika1SE) unconditionally, and its voice clip only when Restart.voice is at least 1; some
    /// have only one of the two.
    /// </summary>
    public void OnRestraint3()
    {
        GManager.instance.PlaySE(GManager.instance.kousoku1SE);

        if (Restart.voice >= 1)
        {
            GManager.instance.PlaySE(GManager.instance.yarare3SE);
        }
    }

    public void OnRestraint4()
    {
        GManager.instance.PlaySE(GManager.instance.kousoku1SE);

        if (Restart.voice >= 1)
        {
            GManager.instance.PlaySE(GManager.instance.yarare4SE);
        }
    }

    public void OnRestraint5()
    {
        GManager.instance.PlaySE(GManager.instance.kousoku1SE);

        if (Restart.voice >= 1)
        {
            GManager.instance.PlaySE(GManager.instance.yarare5SE);
        }
    }

    public void OnRestraint10()
    {
        GManager.instance.PlaySE(GManager.instance.kousoku1SE);
    }

    public void OnRestraint11()
    {

        if (Restart.voice >= 1)
        {
            GManager.instance.PlaySE(GManager.instance.yarare10SE);
        }
    }

    public void OnRestraint12()
    {
        if (Restart.voice >= 1)
        {
            GManager.instance.PlaySE(GManager.instance.yarare12SE);
        }
    }

    public void OnRestraint13()
    {
        if (Restart.voice >= 1)
        {
            GManager.instance.RandomYarareSE(GManager.instance.yarare1SE, GManager.instance.yarare2SE, GManager.instance.yarare3SE, GManager.instance.yarare6SE);
        }
    }

    public void OnRestraint14()
    {
        if (Restart.voice >= 1)
        {
            GManager.instance.RandomYarareSE(GManager.instance.yarare2SE, GManager.instance.yarare10SE, GManager.instance.yarare6SE, GManager.instance.yarare12SE);
        }
    }

    public void OnFinish()
    {
        GManager.instance.PlaySE(GManager.instance.kousoku2SE);

        if (Restart.voice >= 1)
        {
            GManager.instance.PlaySE(GManager.instance.yarare3SE);
        }
    }

    public void OnFinish2()
    {
        GManager.instance.PlaySE(GManager.instance.kousoku2SE);

        if (Restart.voice >= 1)
        {
            GManager.instance.PlaySE(GManager.instance.yarare4SE);
        }
    }

    public void OnFinish3()
    {
        GManager.instance.PlaySE(GManager.instance.kousoku2SE);

        if (Restart.voice >= 1)
        {
            GManager.instance.PlaySE(GManager.instance.yarare5SE);
        }
    }

    public void OnFinish4()
    {
        GManager.instance.PlaySE(GManager.instance.kousoku2SE);

        if (Restart.voice >= 1)
        {
            GManager.instance.PlaySE(GManager.instance.yarare1SE);
        }
    }

    public void OnFinish5()
    {
        GManager.instance.PlaySE(GManager.instance.kousoku2SE);

        if (Restart.voice >= 1)
        {
            GManager.instance.PlaySE(GManager.instance.yarare2SE);
        }
    }

    public void OnFinish6()
    {
        GManager.instance.PlaySE(GManager.instance.kousoku2SE);
    }

    public void OnFinish7()
    {
        if (Restart.voice >= 1)
        {
            GManager.instance.PlaySE(GManager.instance.yarare5SE);
        }
    }

    public void OnFinish10()
    {
        if (Restart.voice >= 1)
        {
            // Five clips are passed here, so each has a one-in-five chance.
            GManager.instance.RandomYarareSE(GManager.instance.yarare1SE, GManager.instance.yarare2SE, GManager.instance.yarare3SE, GManager.instance.yarare4SE, GManager.instance.yarare12SE);
        }

        GManager.instance.PlaySE(GManager.instance.kousoku2SE);
    }

    /// <summary>
    /// Clears the hold and the stage animations and returns the object to the Enemy layer; the
    /// timer is reset by the cooldown branch on the next frame, while the kt flags are left as they
    /// are.
    /// </summary>
    void ReleaseRestraint()
    {
        follow = false; // キャラを緊縛解除状態にする

        anim.SetBool("kousoku1", false);
        anim.SetBool("kousoku2", false);
        anim.SetBool("kousoku3", false);

        gameObject.layer = LayerMask.NameToLayer("Enemy"); // ムテキレイヤーを無効化する(プレイヤーの攻撃を無視する)
    }

    public void OnSraimu1()
    {
        GManager.instance.PlaySE(GManager.instance.suraimu1SE);
    }

    public void OnSraimu2()
    {
        if (Restart.voice >= 1)
        {
            GManager.instance.RandomYarareSE(GManager.instance.yarare1SE, GManager.instance.yarare2SE, GManager.instance.yarare5SE, GManager.instance.yarare6SE);
        }
            GManager.instance.PlaySE(GManager.instance.suraimu1SE);
    }

    public void OnSraimu3()
    {
        if (Restart.voice >= 1)
        {
            GManager.instance.PlaySE(GManager.instance.yarare10SE);
        }
        GManager.instance.PlaySE(GManager.instance.suraimu1SE);
    }

    public void OnSraimu4()
    {
        if (Restart.voice >= 1)
        {
            GManager.instance.PlaySE(GManager.instance.yarare12SE);
        }
        GManager.instance.PlaySE(GManager.instance.suraimu1SE);
    }

    public void OnManto1()
    {
        if (Restart.voice >= 1)
        {
            GManager.instance.RandomYarareSE(GManager.instance.yarare1SE, GManager.instance.yarare2SE, GManager.instance.yarare3SE, GManager.instance.yarare4SE);
        }
    }

    public void OnSekika1()
    {
        GManager.instance.PlaySE(GManager.instance.sekika1SE);
    }

    public void OnSekika2()
    {
        if (Restart.voice >= 1)
        {
            GManager.instance.RandomYarareSE(GManager.instance.yarare1SE, GManager.instance.yarare2SE, GManager.instance.yarare3SE, GManager.instance.yarare4SE);
        }

        GManager.instance.PlaySE(GManager.instance.sekika1SE);
    }
}
