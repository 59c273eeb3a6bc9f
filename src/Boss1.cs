/*
 * Runs the boss through a repeating round of two short hops, one big jump that can slam down, and
 * a dash. attackCount picks the next move whenever the boss is grounded and not attacking. Update
 * drives this round while BossHealth.health is positive and er.follow is false: it sets facing
 * from leftWard, probes ground and wall with overlap circles, and hands landings to Tyakuti1 or
 * Tyakuti2. While er.follow is true it freezes horizontal motion, clears animation flags, restarts
 * the round and counts t down for Reference.refe.pr.RCount. EndAttack, TossinKemuri and the
 * OnMedamaFinish methods are not called from within the class.
 */
using UnityEngine;

public class Boss1 : MonoBehaviour
{
    //数値入れ
    public float speed = 6.0f;
    public float jumpPower = 20.0f;
    public float Bspeed = 12.0f;
    public float BjumpPower = 30.0f;
    /// <summary>
    /// True makes the boss face scale x 1 and move toward negative x. Each landing and each dash
    /// end sets it so the boss faces the player.
    /// </summary>
    public bool leftWard = true;
    /// <summary>
    /// Horizontal speed that Update reapplies every frame while tossin is true.
    /// </summary>
    public float tossinSpeed = 10.0f;

    //接地判定用
    public bool IsGround;
    public Transform groundCheck;
    public float checkRadius;
    public LayerMask whatIsGround;

    //各パーツ
    public Rigidbody2D rb;
    public Animator anim;

    //フリップ判定用
    public bool isFliped;

    //各動作に必要な
    public bool jumpStart;
    /// <summary>
    /// True from BJumpUp until Tyakuti2. While it is set, Update holds the horizontal speed at
    /// Bspeed and allows the slam check.
    /// </summary>
    public bool BjumpStart;
    /// <summary>
    /// Set only once the boss has left the ground after a hop. This way the takeoff frame, which is
    /// still grounded, is not taken as a landing.
    /// </summary>
    public bool jumpUp;
    /// <summary>
    /// Same role as jumpUp, but for the big jump; it leads to Tyakuti2.
    /// </summary>
    public bool BjumpUp;
    public bool tyakuti;
    public bool humituke;
    /// <summary>
    /// While true, no new move is chosen. EndAttack clears it, as do the end of a dash and every
    /// restrained frame.
    /// </summary>
    public bool attack;

    //動作の切り替えに使用
    public int attackCount = 1;

    //大ジャンプに必要な要素
    private Vector3 playerPos;
    private Vector3 enemyPos;
    private float distance;

    //繰り返し使用したい
    public AudioClip endSE;

    //止まり時間
    public float jumpCount;

    //煙
    public GameObject Lkemuri;
    public GameObject Rkemuri;
    /// <summary>
    /// Spawned 3 units to each side of the boss and 2 below it when a big jump lands. The other
    /// pair of dust prefabs is used the same way after a hop, and one at a time by TossinKemuri.
    /// </summary>
    public GameObject Lkemuriidou;
    public GameObject Rkemuriidou;

    //移動中壁に触れたら
    public bool isFlip;
    /// <summary>
    /// Wall probe. During a dash, touching whatIsGround here after 0.5 s ends the dash.
    /// </summary>
    public Transform flipCheck;
    /// <summary>
    /// Active while the boss is tagged "Boss" and not dashing. It is turned off during a dash,
    /// while restrained and after death.
    /// </summary>
    public GameObject attackPoint;

    public bool tossin;

    /// <summary>
    /// While er.follow is true, the boss is held in place and its round is reset.
    /// </summary>
    public EnemyRestraint er;

    /// <summary>
    /// Counts down from 0 while restrained. On reaching -1 it wraps back to 0, so after 1.5 s of
    /// restraint it reads -0.5.
    /// </summary>
    private float t;

    public AudioClip kousokuSE;

    public Transform kousokuPoint;
    public GameObject musiefe1, musiefe2;

    void Start()
    {
        
    }

    //行ったり来たりの移動

    void Update()
    {
        
        // Every branch below reads the shared BossHealth.health. At zero or below, only the death
        // branch runs.
        if(BossHealth.health > 0)
        {
            //動ける場合

            if (!er.follow)
            {
                if (PlayerHealth.health >= 0 || Restart.hujimi >= 1)
                {
                    // playerPos is cached here, and the landing, dash-end and LookAtPlayer turn
                    // checks read it later.
                    playerPos = Reference.refe.playerPos.position;
                    enemyPos = transform.position;

                    distance = Vector3.Distance(enemyPos, playerPos);

                    // Facing is rebuilt from leftWard every frame, so a change to leftWard
                    // anywhere turns the sprite on the next frame.
                    if (leftWard)
                    {
                        transform.localScale = new Vector2(1, 1);
                    }
                    else
                    {
                        transform.localScale = new Vector2(-1, 1);
                    }

                    //接地判定
                    IsGround = Physics2D.OverlapCircle(groundCheck.position, checkRadius, whatIsGround);

                    // The wall probe uses the same radius and layers as the ground probe.
                    isFlip = Physics2D.OverlapCircle(flipCheck.position, checkRadius, whatIsGround);


                    //止まり時間の設定
                    jumpCount += Time.deltaTime;

                    //行動
                    if (!attack && IsGround && !er.follow)
                    {
                        // attackCount starts at 1, so a round goes hop, hop, big jump, dash.
                        // JumpUp raises it to 2 and then 3, BJumpUp raises it to 4, and Tossin
                        // sets it back to 1.
                        switch (attackCount)
                        {
                            case 1:
                                JumpUp();
                                break;

                            case 2:
                                JumpUp();
                                break;
                            case 3:
                                BJumpUp();
                                break;
                            case 4:
                                Tossin();
                                break;


                            default:
                                Tossin();
                                break;
                        }

                        
                        
                    }

                    //ジャンプしてから着地
                    if (!IsGround && jumpStart)
                    {
                        jumpUp = true;
                    }

                    if (!IsGround && BjumpStart)
                    {
                        BjumpUp = true;
                    }

                    // These checks come after the airborne checks, so the landing is handled on
                    // the first grounded frame after takeoff.
                    if (jumpUp && IsGround)
                    {
                        jumpUp = false;
                        Tyakuti1();

                    }

                    if (BjumpUp && IsGround)
                    {
                        BjumpUp = false;
                        Tyakuti2();
                    }

                    //左右の移動
                    if (jumpStart || BjumpStart)
                    {
                        // The jump methods set jumpCount to 0, so this sets attack on the frame
                        // after takeoff. attack then stays true until EndAttack clears it, which
                        // keeps the switch from starting a new move.
                        if (jumpCount >= 0)
                        {
                            attack = true;

                        }

                    }

                    if (jumpStart)
                    {
                        if (leftWard)
                        {
                            // Only horizontal speed is forced each frame; gravity still shapes the
                            // vertical arc.
                            rb.velocity = new Vector2(-speed, rb.velocity.y);

                        }

                        else
                        {
                            rb.velocity = new Vector2(speed, rb.velocity.y);

                        }

                    }

                    if (BjumpStart)
                    {
                        if (leftWard)
                        {
                            rb.velocity = new Vector2(-Bspeed, rb.velocity.y);

                        }

                        else
                        {
                            rb.velocity = new Vector2(Bspeed, rb.velocity.y);

                        }

                    }

                    //急速下降
                    if (BjumpStart && BjumpUp && jumpCount >= 0.5f)
                    {
                        // The slam fires only once the boss has passed the player in its direction
                        // of travel, and only 0.5 s or more after takeoff. For example, moving
                        // left at x 4 with the player at x 5 triggers Humituke.
                        if (leftWard && transform.position.x < playerPos.x || !leftWard && transform.position.x > playerPos.x)
                        {
                            Humituke();

                        }

                    }

                    //突進開始
                    if (tossin)
                    {
                        // During a dash the boss carries the "Enemy" tag and has its attack point
                        // off. The else branch restores "Boss" and the attack point whenever no
                        // dash is running.
                        tag = "Enemy";

                        attackPoint.SetActive(false);
                        if (leftWard)
                        {
                            rb.velocity = new Vector2(-tossinSpeed, rb.velocity.y);

                        }

                        else
                        {
                            rb.velocity = new Vector2(tossinSpeed, rb.velocity.y);

                        }

                        // The 0.5 s wait keeps a wall that is already touching at dash start from
                        // ending the dash at once. Clearing attack lets the switch start the next
                        // round.
                        if (jumpCount >= 0.5 && isFlip)
                        {
                            //近かったら逆向かせる
                            if (transform.position.x < playerPos.x)
                            {
                                leftWard = false;

                            }

                            else if (transform.position.x > playerPos.x)
                            {
                                leftWard = true;

                            }

                            //アニメーション制御

                            anim.SetBool("dush", false);

                            tossin = false;
                            attack = false;
                            
                        }

                    }

                    else if (!tossin && !er.follow)
                    {
                        tag = "Boss";

                        attackPoint.SetActive(true);
                    }

                    



                }

               

            }

            //動きを止める
            else if (er.follow)
            {
                // Restrained branch. Horizontal velocity is zeroed each frame, but gravity still
                // acts.
                tag = "Enemy";

                rb.velocity = new Vector2(0, rb.velocity.y);

                attackPoint.SetActive(false);
                attack = false;
                tossin = false;

                // The boss restarts from the first hop once released.
                attackCount = 1;

                anim.SetBool("jump", false);
                anim.SetBool("humituke", false);
                anim.SetBool("end", false);
                anim.SetBool("dush", false);

                //攻撃クールタイム
                t -= Time.deltaTime;

                if (t <= -1)
                {
                    t = 0;
                }

                // RCount receives t only while time runs at normal speed or faster.
                if (Time.timeScale >= 1.0f)
                {
                    Reference.refe.pr.RCount(t);
                }

                // er.OnIdle is called on every restrained frame.
                er.OnIdle();
            }

        }

        //死亡時
        else
        {
            // Death branch. Zero velocity plus kinematic mode stops physics from moving the body
            // any further.
            attackPoint.SetActive(false);

            rb.velocity = Vector2.zero;

            rb.isKinematic = true;
        }
        

        
    }

    //小ジャンプの上昇
    public void JumpUp()
    {
        // Resetting jumpCount times the air phase from this frame. The upward velocity keeps the
        // current horizontal speed.
        jumpCount = 0;

        attackCount += 1;

        jumpStart = true;

        anim.SetBool("humituke", false);
        anim.SetBool("jump", true);
        anim.SetBool("end", false);
        anim.SetBool("dush", false);

        rb.velocity = new Vector2(rb.velocity.x, jumpPower);
    }


    //大ジャンプの上昇
    public void BJumpUp()
    {
        // Works like JumpUp, but sets BjumpStart and uses BjumpPower. As a result, Update applies
        // Bspeed and allows the slam.
        jumpCount = 0;

        attackCount += 1;

        BjumpStart = true;

        anim.SetBool("humituke", false);
        anim.SetBool("jump", true);
        anim.SetBool("end", false);
        anim.SetBool("dush", false);

        rb.velocity = new Vector2(rb.velocity.x, BjumpPower);
    }

    //大ジャンプの急速落下
    public void Humituke()
    {
        anim.SetBool("jump", false);
        anim.SetBool("humituke", true);
        anim.SetBool("end", false);
        anim.SetBool("dush", false);

        // Horizontal speed is dropped, so the boss falls straight down at BjumpPower until Update
        // sees ground and calls Tyakuti2.
        rb.velocity = new Vector2(0, -BjumpPower);
    }

    //小ジャンプの着地
    public void Tyakuti1()
    {
        //近かったら逆向く
        if (transform.position.x < playerPos.x)
        {
            leftWard = false;

        }

        else if (transform.position.x > playerPos.x)
        {
            leftWard = true;

        }

        //アニメーション制御
        anim.SetBool("jump", false);
        anim.SetBool("humituke", false);
        anim.SetBool("end", true);
        anim.SetBool("dush", false);

        // Clearing jumpStart and zeroing velocity ends the hop. attack stays set until EndAttack.
        jumpStart = false;
        rb.velocity = Vector2.zero;

        GManager.instance.PlaySE(endSE);

        // The dust positions are 3 units left and right of the boss and 2 units below it.
        Vector2 L = new Vector2(transform.position.x - 3, transform.position.y - 2);
        Vector2 R = new Vector2(transform.position.x + 3, transform.position.y - 2);



        Instantiate(Lkemuri, L, Quaternion.identity);
        Instantiate(Rkemuri, R, Quaternion.identity); 


    }

    //大ジャンプの着地
    public void Tyakuti2()
    {
        //近かったら逆向く
        if (transform.position.x < playerPos.x)
        {
            leftWard = false;

        }

        else if (transform.position.x > playerPos.x)
        {
            leftWard = true;

        }

        //アニメーション制御
        anim.SetBool("jump", false);
        anim.SetBool("humituke", false);
        anim.SetBool("end", true);
        anim.SetBool("dush", false);

        // Ends the big jump the same way Tyakuti1 ends a hop, but with the moving dust prefabs.
        BjumpStart = false;
        rb.velocity = Vector2.zero;

        GManager.instance.PlaySE(endSE);

        Vector2 L = new Vector2(transform.position.x - 3, transform.position.y - 2);
        Vector2 R = new Vector2(transform.position.x + 3, transform.position.y - 2);



        Instantiate(Lkemuriidou, L, Quaternion.identity);
        Instantiate(Rkemuriidou, R, Quaternion.identity);


    }

    //アニメーション終了時処理
    public void EndAttack()
    {
        //近かったら逆向く
        if (transform.position.x < playerPos.x)
        {
            leftWard = false;

        }

        else if (transform.position.x > playerPos.x)
        {
            leftWard = true;

        }

        //アニメーション制御
        anim.SetBool("jump", false);
        anim.SetBool("humituke", false);
        anim.SetBool("end", false);
        anim.SetBool("dush", false);

        // Turning toward the player first means the next hop or dash heads at them once Update
        // picks a new move.
        attack = false;

    }

    //突進開始
    public void Tossin()
    {
        // Resetting attackCount here makes the dash the last step of a round. jumpCount restarts
        // so the wall check waits 0.5 s.
        attackCount = 1;

        attack = true;

        anim.SetBool("jump", false);
        anim.SetBool("humituke", false);
        anim.SetBool("end", false);
        anim.SetBool("dush", true);

        tossin = true;

        jumpCount = 0;
    }

    public void TossinKemuri()
    {
        Vector2 L = new Vector2(transform.position.x - 2, transform.position.y - 2);
        Vector2 R = new Vector2(transform.position.x + 2, transform.position.y - 2);

        // Dust is placed behind the boss: at x-2 when it faces right (leftWard false), and at x+2
        // when it faces left.
        if(!leftWard)
        {
            Instantiate(Lkemuri, L, Quaternion.identity);

        }

        else if(leftWard)
        {
            Instantiate(Rkemuri, R, Quaternion.identity);

        }

    }

    public void OnMedamaFinish1()
    {
        // Both methods spawn their effect at kousokuPoint and play kousokuSE; they differ only in
        // the prefab.
        Instantiate(musiefe1, kousokuPoint.position, Quaternion.identity);
        GManager.instance.PlaySE(kousokuSE);
    }

    public void OnMedamaFinish2()
    {
        Instantiate(musiefe2, kousokuPoint.position, Quaternion.identity);
        GManager.instance.PlaySE(kousokuSE);
    }

    public void LookAtPlayer()
    {
        // Negating z scale and rotating 180 degrees about y mirrors the boss. isFliped records the
        // current side, so a call turns the boss only when the player is on the other side.
        Vector3 flipped = transform.localScale;
        flipped.z *= -1f;

        if(transform.position.x > playerPos.x && isFliped)
        {
            transform.localScale = flipped;

            transform.Rotate(0f, 180f, 0f);

            isFliped = false;
        }

        else if(transform.position.x < playerPos.x && !isFliped)
        {
            transform.localScale = flipped;

            transform.Rotate(0f, 180f, 0f);

            isFliped = true;
        }
    }
}
