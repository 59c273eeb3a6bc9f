/*
 * Drives a 2D side-scrolling player character: each frame Update reads keyboard input, tests the
 * ground with two small circles and sets the Rigidbody2D velocity and the Animator bools for
 * walking, jumping, attacking and dashing. Attack and dash methods set shared flags (airAttack,
 * syouryuAttack, dush, doublejumpAllowed, isJump, isJump2) that block or unlock branches of Update
 * on later frames. Collision and trigger callbacks route hits through OnDamage, which either costs
 * health with knockback and a timed invincibility coroutine, or leads to OnDead and the
 * PlayerDeath coroutine. Unlocks, sound playback and health live in shared objects
 * (GManager.instance, PlayerHealth, Restart, Reference.refe.pr) that this class reads and writes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerCtrl : MonoBehaviour
{
    /// <summary>
    /// knockBackX and knockBackY are multiplied by Time.deltaTime in OnDamage, so they are much
    /// larger than the velocity they produce.
    /// </summary>
    public float speed, jumpPower, knockBackX, knockBackY;
    public Transform firePoint, firePoint2, firePoint3;
    public GameObject slash, slash2, bullet, bullet2;
    /// <summary>
    /// Each projectile comes in a pair: the prefab ending in 2 is spawned when leftWard is true,
    /// the other when facing right.
    /// </summary>
    public GameObject gBullet, gBullet2, aBullet, aBullet2, tBullet, tBullet2, dushEffect;
    private AnimatorStateInfo currentState;

    /// <summary>
    /// Any inspector values are replaced in Start by the child transforms named GroundCheckL and
    /// GroundCheckR; if either child is missing, Find returns null and Update throws on its first
    /// ground test.
    /// </summary>
    public Transform lgc, rgc;
    public LayerMask rLayer;

    public Transform groundCheck;
    public float checkRadius;
    public bool isGround, leftWard, isJump, isJump2;
    private Rigidbody2D rb;
    private SpriteRenderer sr;
    private Animator anim;
    private ParticleSystem.EmissionModule footEmission;
    public bool attack1, attack2;
    public AudioClip attackSE, jump1SE, jump2SE, damageSE, downSE, taikuSE, dushSE;
    public ParticleSystem footSteps;
    /// <summary>
    /// isInvincible makes OnDamage return early, except in the restraint path, which is tested
    /// before it.
    /// </summary>
    public bool isInvincible, playerDead;
    public bool spawnDust = false;
    public GameObject des1;
    /// <summary>
    /// Cooldown in seconds copied into timeBtwAttack by GroundAttack1; at 60 fps a value of 0.5
    /// blocks the next ground attack for about 30 frames.
    /// </summary>
    public float startTimeBtwAttack;
    /// <summary>
    /// True during the 0.2 s window of WaitForBullet, so restrained hits within that window cost no
    /// more health.
    /// </summary>
    public bool tamaMuteki = false;
    private float timeBtwAttack;
    /// <summary>
    /// airAttack locks facing and blocks jumps and dashes; syouryuAttack and dush take over
    /// horizontal velocity from the input axis.
    /// </summary>
    public bool airAttack, syouryuAttack, doublejumpAllowed, dush;
    private object LayerName;

    /// <summary>
    /// Cleared for 0.3 s by WaitForIt and for good by PlayerDeath; while false, Update skips all
    /// input and movement.
    /// </summary>
    public bool canMove = true;

    

    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        sr = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        lgc = transform.Find("GroundCheckL");
        rgc = transform.Find("GroundCheckR");
        // footSteps must be assigned in the inspector; the emission module is kept so Update can
        // switch the dust rate between 35 and 0.
        footEmission = footSteps.emission;

        anim.SetBool("Gattack", false);
        anim.SetBool("jump", false);
        anim.SetBool("jump2", false);
        anim.SetBool("jumpfall", false);
        anim.SetBool("Aattack", false);
        anim.SetBool("Aattack2", false);
        anim.SetBool("dush", false);
        // Resets a shared static flag each time the player is created.
        BossHealthStart.bossLife = false;
    }

    // Update is called once per frame
    void Update()
    {
        print(SceneManager.GetActiveScene().name);
        print(Time.timeScale);
        // Everything below runs only at normal or faster time scale, so a paused game (timeScale
        // 0) ignores input.
        if (Time.timeScale >= 1)
        {
            // While the ground attack animation flag is set, the rest of Update is skipped,
            // including the ground test and the attack cooldown countdown; in this class only
            // OnDamage and OnDead clear it.
            if (anim.GetBool("Gattack"))
            {
                return;
            }

            // Either foot circle (radius 0.1 on rLayer) counts, so the player stays grounded when
            // standing on a ledge with one foot.
            isGround = Physics2D.OverlapCircle(lgc.position, 0.1f, rLayer) || Physics2D.OverlapCircle(rgc.position, 0.1f, rLayer);
            currentState = anim.GetCurrentAnimatorStateInfo(0);

            // While restrained, every frame cancels attacks and dashing and gives back the double
            // jump.
            if (Reference.refe.pr.restraint)
            {
                anim.SetBool("Gattack", false);
                anim.SetBool("Aattack", false);
                anim.SetBool("Aattack2", false);
                airAttack = false;
                syouryuAttack = false;
                dush = false;
                doublejumpAllowed = true;
            }

            if (canMove)
            {
                float x = Input.GetAxisRaw("Horizontal");
                // Uppercut and dash set their own horizontal velocity, so the input axis must not
                // overwrite it.
                if (!syouryuAttack && !dush)
                {
                    rb.velocity = new Vector2(x * speed, rb.velocity.y);
                }
                if (isGround)
                {
                    if (x == 0)
                    {
                        anim.SetBool("walk", false);
                    }
                    else
                    {
                        anim.SetBool("walk", true);
                    }
                }
                if (!isGround)
                {
                    anim.SetBool("walk", false);
                }
                // A zero axis leaves leftWard as it was, so the player keeps facing the last
                // direction pressed; attacks in the air and dashes keep the facing they started
                // with.
                if (!airAttack && !dush)
                {
                    if (x > 0)
                    {
                        leftWard = false;
                    }
                    else if (x < 0)
                    {
                        leftWard = true;
                    }
                }

                if (!airAttack && !dush)
                {
                    if (!leftWard)
                    {
                        gameObject.transform.localScale = new Vector2(1f, 1f);
                    }
                    else if (leftWard)
                    {
                        gameObject.transform.localScale = new Vector2(-1f, 1f);
                    }
                }
                // Landing clears every jump and air attack state, including an uppercut that is
                // still moving sideways.
                if (isGround)
                {
                    isJump = false;
                    isJump2 = false;
                    airAttack = false;
                    syouryuAttack = false;
                    anim.SetBool("jump", false);
                    anim.SetBool("jump2", false);
                    anim.SetBool("jumpfall", false);
                    anim.SetBool("Aattack", false);
                    anim.SetBool("Aattack2", false);
                }
                // Jump keys are z, w, Space and Up; a grounded press always takes the first
                // branch, so the double jump below only applies in the air.
                if ((Input.GetKeyDown("z") || (Input.GetKeyDown("w")) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow)) && isGround && !airAttack && !dush)
                {
                    anim.SetBool("dush", false);
                    dush = false;
                    Jump();
                }
                else if ((Input.GetKeyDown("z") || (Input.GetKeyDown("w")) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow)) && GManager.instance.doubleJump && doublejumpAllowed && !airAttack && !dush)
                {
                    // Needs the double jump unlocked in GManager and doublejumpAllowed, which Jump
                    // sets true and which is cleared here until the player walks off a ledge,
                    // lands or is hit.
                    anim.SetBool("dush", false);
                    dush = false;
                    Jump2();
                    doublejumpAllowed = false;
                }
                else if (isJump2)
                {
                    // After a double jump (isJump2) a further jump press starts the uppercut
                    // instead, if it is unlocked, the cooldown is over and Down is not held.
                    if ((Input.GetKeyDown("z") || Input.GetKeyDown("w") || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow)) && !airAttack && !syouryuAttack && !dush)
                    {
                        if (!Input.GetKey(KeyCode.DownArrow))
                        {
                            if (timeBtwAttack <= 0 && GManager.instance.taiku && !airAttack && !syouryuAttack && !dush)
                            {
                                StartCoroutine(Syouryuu());
                            }
                        }
                    }
                }
                if (!isGround && !airAttack && !dush && !syouryuAttack)
                {
                    // Walking off a ledge leaves both jump flags false, so the player still gets
                    // one air jump.
                    if (!isJump && !isJump2)
                    {
                        doublejumpAllowed = true;
                    }

                    // A vertical speed of exactly 0 matches no branch and leaves the animation
                    // bools unchanged; a rise shows jump2 once the double jump is used up.
                    if (rb.velocity.y < 0)
                    {
                        anim.SetBool("jump", false);
                        anim.SetBool("jump2", false);
                        anim.SetBool("Aattack", false);
                        anim.SetBool("Aattack2", false);
                        anim.SetBool("jumpfall", true);
                    }
                    else if (rb.velocity.y > 0 && doublejumpAllowed)
                    {
                        anim.SetBool("jump", true);
                        anim.SetBool("jump2", false);
                        anim.SetBool("Aattack", false);
                        anim.SetBool("Aattack2", false);
                        anim.SetBool("jumpfall", false);
                    }
                    else if (rb.velocity.y > 0 && !doublejumpAllowed)
                    {
                        anim.SetBool("jump", false);
                        anim.SetBool("jump2", true);
                        anim.SetBool("Aattack", false);
                        anim.SetBool("Aattack2", false);
                        anim.SetBool("jumpfall", false);
                    }
                }

                if (Input.GetKeyUp("z") || Input.GetKeyUp("w") || Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.UpArrow))
                {
                    // Releasing jump while still rising halves the upward speed, giving a short
                    // hop; e.g. a vertical velocity of 8 becomes 4.
                    if (rb.velocity.y > 0)
                    {
                        rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y * 0.5f);
                    }
                }
                // The uppercut also starts from x with Up held, or from c alone, under the same
                // unlock, cooldown and Down-not-held rules.
                if ((Input.GetKeyDown("x") && Input.GetKey(KeyCode.UpArrow) || Input.GetKeyDown("c")))
                {
                    if (!Input.GetKey(KeyCode.DownArrow))
                    {
                        if (timeBtwAttack <= 0 && GManager.instance.taiku && !airAttack && !syouryuAttack && !dush)
                        {
                            StartCoroutine(Syouryuu());
                        }
                    }
                }
                // Until landing, the uppercut drifts at full speed in the facing direction;
                // SyouryuEnd clears only airAttack, so this continues after it.
                if (syouryuAttack)
                {
                    if (leftWard)
                    {
                        rb.velocity = new Vector2(-speed, rb.velocity.y);
                    }
                    else
                    {
                        rb.velocity = new Vector2(speed, rb.velocity.y);
                    }
                }

                // In the air an attack key starts the air attack with no cooldown check.
                if ((Input.GetKeyDown("x") || Input.GetKeyDown("s") || Input.GetKeyDown(KeyCode.DownArrow)) )
                {
                    if (!isGround && !airAttack && !dush)
                    {
                        AirAttack1();
                    }
                }
                if (timeBtwAttack <= 0 && isGround && !dush)
                {
                    if (GManager.instance.taiku)
                    {
                        // With the uppercut unlocked, x plus Up is left to the uppercut, so the
                        // ground attack needs Up not held.
                        if ((Input.GetKeyDown("x") || Input.GetKeyDown("s") || Input.GetKeyDown(KeyCode.DownArrow)) && !Input.GetKey(KeyCode.UpArrow))
                        {
                            GroundAttack1();
                        }
                    }
                    else
                    {
                        // Without the uppercut unlock, the ground attack also needs GManager's
                        // dush flag to be false.
                        if (!GManager.instance.taiku && !GManager.instance.dush && (Input.GetKeyDown("x") || Input.GetKeyDown("s") || Input.GetKeyDown(KeyCode.DownArrow)))
                        {
                            GroundAttack1();
                        }
                    }
                }
                else
                {
                    // The cooldown only counts down in frames that fail the test above, so it
                    // keeps falling below zero while airborne or dashing and stays put while
                    // grounded and ready.
                    timeBtwAttack -= Time.deltaTime;
                }
                // Dust is emitted while walking on the ground or during any dash, even in the air.
                if ((x != 0 && isGround) || dush)
                {
                    footEmission.rateOverTime = 35;
                }
                else
                {
                    footEmission.rateOverTime = 0;
                }
            }
        }
    }

    /// <summary>
    /// Single-circle ground test at groundCheck with checkRadius; it sets isGround the same way as
    /// the two-circle test in Update.
    /// </summary>
    private void GroundCheck()
    {
        isGround = false;
        Collider2D[] colliders = Physics2D.OverlapCircleAll(groundCheck.position, checkRadius, rLayer);
        if (colliders.Length > 0)
        {
            isGround = true;
        }
    }

    /// <summary>
    /// Sets the vertical velocity to jumpPower, replacing any downward speed, and marks isJump so
    /// the airborne branch of Update does not hand out a second air jump.
    /// </summary>
    void Jump()
    {
        anim.SetBool("Aattack", false);
        anim.SetBool("jumpfall", false);
        rb.velocity = new Vector2(rb.velocity.x, jumpPower);
        anim.SetBool("jump", true);
        doublejumpAllowed = true;
        isJump = true;
        
    }
    /// <summary>
    /// Also sets isJump2, which turns the next jump press into the uppercut.
    /// </summary>
    void Jump2()
    {
        anim.SetBool("Aattack", false);
        anim.SetBool("Aattack2", false);
        anim.SetBool("jumpfall", false);
        anim.SetBool("jump", false);
        rb.velocity = new Vector2(rb.velocity.x, jumpPower);
        GManager.instance.PlaySE(jump1SE);
        anim.SetBool("jump2", true);
        isJump = true;
        isJump2 = true;
    }
    void JumpFall()
    {
        anim.SetBool("Aattack", false);
        anim.SetBool("Aattack2", false);
        anim.SetBool("jump", false);
        anim.SetBool("jump2", false);
        anim.SetBool("jumpfall", true);
    }
    /// <summary>
    /// Stops the player and sets Gattack, which makes Update return early until the flag is
    /// cleared.
    /// </summary>
    public void GroundAttack1()
    {
        timeBtwAttack = startTimeBtwAttack;
        anim.SetBool("Gattack", true);
        rb.velocity = new Vector2(0, 0);
        anim.SetBool("jump", false);
        isJump = false;
        isJump2 = false;
    }
    /// <summary>
    /// Spawns the slash projectile at firePoint only when the slash is unlocked in GManager; the
    /// sound plays either way.
    /// </summary>
    public void GroundAttack2()
    {
        if (GManager.instance.slash)
        {
            if (leftWard)
            {
                Instantiate(gBullet2, firePoint.position, transform.rotation);
            }
            else
            {
                Instantiate(gBullet, firePoint.position, transform.rotation);
            }
        }
        GManager.instance.PlaySE(attackSE);
        anim.SetBool("jump", false);
        isJump = false;
        isJump2 = false;
    }
    /// <summary>
    /// Setting airAttack locks facing and blocks jumps until AirAttack1End or landing clears it.
    /// </summary>
    public void AirAttack1()
    {
        
        anim.SetBool("jump", false);
        anim.SetBool("jump2", false);
        anim.SetBool("jumpfall", false);
        anim.SetBool("Aattack2", false);
        anim.SetBool("Aattack", true);
        airAttack = true;
    }
    /// <summary>
    /// Turns the jump animation back on after the air attack.
    /// </summary>
    public void AirAttack1End()
    {
        anim.SetBool("jump", true);
        anim.SetBool("Aattack", false);
        airAttack = false;
    }
    public void AirAttack2()
    {
        if (GManager.instance.slash)
        {
            if (leftWard)
            {
                Instantiate(aBullet2, firePoint2.position, transform.rotation);
            }
            else
            {
                Instantiate(aBullet, firePoint2.position, transform.rotation);
            }
        }
        GManager.instance.PlaySE(attackSE);
    }
    IEnumerator Syouryuu()
    {
        
        yield return null;

        SyouryuAttack();
    }
    /// <summary>
    /// Sets both attack flags so Update stops reading the axis for velocity and blocks another
    /// uppercut until landing.
    /// </summary>
    public void SyouryuAttack()
    {
        airAttack = true;
        syouryuAttack = true;
        // Lifts the body half a unit so the foot circles (radius 0.1) can leave the ground before
        // the next Update, whose grounded branch clears syouryuAttack and airAttack.
        rb.position = new Vector2(rb.position.x, rb.position.y + 0.5f);
        anim.SetBool("Aattack2", true);
        anim.SetBool("jump", false);
        anim.SetBool("jump2", false);
        anim.SetBool("jumpfall", false);
        anim.SetBool("Aattack", false);
        if (!doublejumpAllowed && !isJump)
        {
            doublejumpAllowed = true;
        }
        if (GManager.instance.slash)
        {
            if (leftWard)
            {
                Instantiate(tBullet2, firePoint3.position, transform.rotation);
            }
            else
            {
                Instantiate(tBullet, firePoint3.position, transform.rotation);
            }
        }
        GManager.instance.PlaySE(taikuSE);
        // The x velocity of 0 lasts only until the next Update, which sets it to plus or minus
        // speed while syouryuAttack is true.
        rb.velocity = new Vector2(0, jumpPower);
    }
    public void SyouryuEnd()
    {
        airAttack = false;
    }

    /// <summary>
    /// Dash state: Update stops driving horizontal velocity and facing, and the player is
    /// invincible with the Muteki tag and layer and drawn at half alpha until DushMutekiStop.
    /// </summary>
    public void Dush()
    {
        dush = true;
        anim.SetBool("jump", false);
        anim.SetBool("jump2", false);
        anim.SetBool("jumpfall", false);
        anim.SetBool("Aattack", false);
        anim.SetBool("Aattack2", false);
        anim.SetBool("dush", true);
        Instantiate(dushEffect, transform.position, transform.rotation);
        GManager.instance.PlaySE(dushSE);
        isInvincible = true;
        tag = "Muteki";
        gameObject.layer = LayerMask.NameToLayer("Muteki");
        sr.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
    }
    /// <summary>
    /// Ends only the invincibility; the dash movement flag is cleared separately by DushStop.
    /// </summary>
    public void DushMutekiStop()
    {
        gameObject.layer = LayerMask.NameToLayer("Player");
        isInvincible = false;
        tag = "Player";
        sr.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }
    public void DushStop()
    {
        anim.SetBool("dush", false);
        dush = false;
    }

    /// <summary>
    /// Spikes (Hari) hurt only when Restart.hujimi is 0 or less; the same tag rules are repeated in
    /// the stay and trigger callbacks.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag.Equals("Hari"))
        {
            if (Restart.hujimi <= 0)
            {
                OnDamage();
            }
        }
        if (col.gameObject.tag.Equals("EnemyBullet") || col.gameObject.tag.Equals("Boss"))
        {
            OnDamage();
        }
        // Standing on a Yuka object parents the player to it, so the player is carried along as it
        // moves; OnCollisionExit2D clears the parent.
        if (col.gameObject.tag.Equals("Yuka"))
        {
            transform.parent = col.transform;
        }
    }
    /// <summary>
    /// Called every physics step while touching, so a lingering hit calls OnDamage repeatedly and
    /// relies on isInvincible to stop repeated health loss.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if(col.gameObject.tag.Equals("Enemy") || col.gameObject.tag.Equals("SekikaBullet"))
        {
            return;
        }
        if (col.gameObject.tag.Equals("Hari"))
        {
            if (Restart.hujimi <= 0)
            {
                OnDamage();
            }
        }
        if (col.gameObject.tag.Equals("EnemyBullet") || col.gameObject.tag.Equals("Boss"))
        {
            OnDamage();
        }
        if (col.gameObject.tag.Equals("Yuka"))
        {
            transform.parent = col.transform;
        }
    }
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag.Equals("Yuka"))
        {
            transform.parent = null;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A Sokusi trigger kills at once, skipping health, unless Restart.hujimi is above 0.
        if (collision.CompareTag("Sokusi"))
        {
            if (Restart.hujimi <= 0)
            {
                    OnDead();
            }
        }
        if (collision.CompareTag("Hari"))
        {
            if (Restart.hujimi <= 0)
            {
                OnDamage();
            }
        }
        if (collision.CompareTag("EnemyBullet") || collision.CompareTag("Boss"))
        {
            OnDamage();
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Hari"))
        {
            if (Restart.hujimi <= 0)
            {
                OnDamage();
            }
        }
        if (collision.CompareTag("EnemyBullet") || collision.CompareTag("Boss"))
        {
            OnDamage();
        }
    }

    /// <summary>
    /// Each hit either costs health with knockback and two seconds of invincibility, or leads to
    /// death when health has run out.
    /// </summary>
    public void OnDamage()
    {
        // While restrained, hits cost health through WaitForBullet, one per 0.2 s window, with no
        // knockback, and isInvincible is not consulted.
        if (Reference.refe.pr.restraint)
        {
            if (!tamaMuteki)
            {
                StartCoroutine("WaitForBullet");
                return;
            }
            else
            {
                return;
            }
        }
        if (isInvincible)
        {
            return;
        }
        Scene scene = SceneManager.GetActiveScene();
        // In the scenes named Stage00 and Stage00 1 a hit costs no health but still knocks back
        // and grants invincibility.
        if (scene.name != "Stage00")
        {
            if (scene.name != "Stage00 1")
            {
                PlayerHealth.health--;   
            }
            
        }
        anim.SetBool("jump", false);
        anim.SetBool("jump2", false);
        anim.SetBool("jumpfall", false);
        anim.SetBool("Gattack", false);
        anim.SetBool("Aattack", false);
        anim.SetBool("Aattack2", false);
        anim.SetBool("dush", false);
        airAttack = false;
        syouryuAttack = false;
        dush = false;
        doublejumpAllowed = true;

        // With Restart.hujimi above 0, health at or below 0 gives knockback instead of death.
        if (PlayerHealth.health <= 0 && Restart.hujimi<=0)
        {
            OnDead();
        }
        else
        {
            // Knockback is scaled by the frame time, e.g. knockBackX 300 at 0.02 s gives a
            // velocity of 6; the push goes back, away from the way the player faces.
            float x = knockBackX * Time.deltaTime, y = knockBackY * Time.deltaTime;
            if (leftWard)
            {
                rb.velocity = new Vector2(x, y);
            }
            else if (!leftWard)
            {
                rb.velocity = new Vector2(-x, y);
            }
            StartCoroutine("WaitForIt");
        }
    }
    /// <summary>
    /// Marks the player Muteki for the 0.2 s window, then restores the Hosyoku tag only if still
    /// restrained.
    /// </summary>
    IEnumerator WaitForBullet()
    {
        tamaMuteki = true;
        tag = "Muteki";
        GManager.instance.PlaySE(damageSE);
        PlayerHealth.health--;
        yield return new WaitForSeconds(0.2f);
        tamaMuteki = false;
        if (Reference.refe.pr.restraint)
        {
            tag = "Hosyoku";
        }
    }
    /// <summary>
    /// Invincibility runs 2 s in all: 0.3 s of red tint with input blocked, then 1.7 s half
    /// transparent while the player can move again.
    /// </summary>
    IEnumerator WaitForIt()
    {
        isInvincible = true;
        tag = "Muteki";
        gameObject.layer = LayerMask.NameToLayer("Muteki");
        GManager.instance.PlaySE(damageSE);
        // The voice clip is picked at random from three only when Restart.voice is 1 or more.
        if (Restart.voice >= 1) { GManager.instance.RandomYarareSE(new AudioClip[] { GManager.instance.yarare1SE, GManager.instance.yarare2SE, GManager.instance.yarare6SE }); }
        anim.SetBool("damage", true);
        sr.color = new Color(1f, 0f, 0f, .5f);
        canMove = false;
        yield return new WaitForSeconds(0.3f);
        canMove = true;
        anim.SetBool("damage", false);
        sr.color = new Color(1f, 1f, 1f, .5f);
        // Tag, layer and isInvincible are restored only after this wait, so hits during the whole
        // 2 s are ignored.
        yield return new WaitForSeconds(1.7f);
        sr.color = new Color(1f, 1f, 1f, 1f);

        gameObject.layer = LayerMask.NameToLayer("Player");
        isInvincible = false;
        tag = "Player";
    }
    /// <summary>
    /// Clears all movement animation bools before the death coroutine so no jump or attack pose
    /// stays visible.
    /// </summary>
    public void OnDead()
    {
        anim.SetBool("jump", false);
        anim.SetBool("jump2", false);
        anim.SetBool("jumpfall", false);
        anim.SetBool("Gattack", false);
        anim.SetBool("Aattack", false);
        anim.SetBool("Aattack2", false);
        anim.SetBool("dush", false);
        // A hit's WaitForIt must not give the dead player back its movement, colour and tag.
        StopCoroutine("WaitForIt");
        StartCoroutine("PlayerDeath");
    }
    /// <summary>
    /// Freezes the body (kinematic, zero velocity), hides the sprite with alpha 0 and spawns des1
    /// in its place.
    /// </summary>
    IEnumerator PlayerDeath()
    {
        tag = "Dead";
        isInvincible = true;
        GManager.instance.PlaySE(downSE);
        rb.velocity = Vector2.zero;
        rb.isKinematic = true;
        canMove = false;
        sr.color = new Color(0, 0, 0, 0);
        Instantiate(des1, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(1.5f);
        // Set 1.5 s after death; playerDead is public, so other code can read it.
        playerDead = true;
        yield return new WaitForSeconds(5);
    }
}
