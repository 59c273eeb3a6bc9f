/*
 * Controls the player character. Each frame, Update reads input to walk, jump, double jump, dash
 * and attack, and flags such as airAttack, syouryuAttack, dush and doublejumpAllowed block one
 * another. The attack and dash starters only set animation flags and state; GroundAttack2,
 * AirAttack2, SyouryuEnd, DushStop and DushMutekiStop finish those moves and have to be called
 * from outside Update, or dush and Gattack stay set. Collisions and triggers send damage to
 * OnDamage, which lowers the shared PlayerHealth.health and starts a timed invincibility.
 * Abilities are unlocked by GManager.instance flags: doubleJump, taiku, dush and slash.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerCtrl1 : MonoBehaviour
{
    public float speed;
    public float jumpPower;
    /// <summary>
    /// OnDamage multiplies both knockback values by Time.deltaTime before using them as a velocity.
    /// </summary>
    public float knockBackX;
    public float knockBackY;
    /// <summary>
    /// firePoint is used by ground attacks, firePoint2 by air attacks and firePoint3 by the rising
    /// attack.
    /// </summary>
    public Transform firePoint;
    public Transform firePoint2;
    public Transform firePoint3;
    public GameObject slash;
    public GameObject slash2;
    public GameObject bullet;
    public GameObject bullet2;
    /// <summary>
    /// For each projectile pair, the plain prefab is used when facing right and the "2" prefab when
    /// facing left; g, a and t go with the ground, air and rising attacks.
    /// </summary>
    public GameObject gBullet;
    public GameObject gBullet2;
    public GameObject aBullet;
    public GameObject aBullet2;
    public GameObject tBullet;
    public GameObject tBullet2;
    public GameObject dushEffect;
    /// <summary>
    /// Start replaces both of these with the children named "GroundCheckL" and "GroundCheckR".
    /// </summary>
    public Transform lgc;
    public Transform rgc;

    /// <summary>
    /// Layers that count as ground for the overlap test at groundCheck.
    /// </summary>
    public LayerMask rLayer;
    public Transform groundCheck;
    public float checkRadius;
    public bool isGround;
    /// <summary>
    /// Facing direction: true mirrors the object through a localScale x of -1 and flips the
    /// direction of dash, rising attack and knockback.
    /// </summary>
    public bool leftWard;
    /// <summary>
    /// When false, all of Update's input and movement handling is skipped; a hit stun and death set
    /// it false.
    /// </summary>
    public bool canMove = true;
    public bool isJump;
    public bool attack1;
    public bool attack2;

    public AudioClip attackSE;
    public AudioClip jumpSE;
    public AudioClip damageSE;
    public AudioClip downSE;
    public AudioClip taikuSE;
    public AudioClip dushSE;
    public ParticleSystem footSteps;

    /// <summary>
    /// Set during a dash and after a hit; outside restraint it makes OnDamage ignore hits.
    /// </summary>
    public bool isInvincible;
    public bool playerDead;
    public bool spawnDust;
    public GameObject des1;

    /// <summary>
    /// Cooldown in seconds that GroundAttack1 loads into timeBtwAttack.
    /// </summary>
    public float startTimeBtwAttack;

    /// <summary>
    /// True for the 0.2 s that WaitForBullet runs, so hits taken while restrained cost at most one
    /// point per 0.2 s.
    /// </summary>
    public bool tamaMuteki;

    Rigidbody2D rb;
    SpriteRenderer sr;
    Animator anim;
    ParticleSystem.EmissionModule footEmission;
    private float timeBtwAttack;

    public bool airAttack;
    public bool syouryuAttack;
    /// <summary>
    /// Re-armed by Jump, by being airborne without having jumped, by damage and by restraint; spent
    /// by Jump2.
    /// </summary>
    public bool doublejumpAllowed;
    public bool dush;

    object LayerName;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        sr = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        lgc = transform.Find("GroundCheckL");
        rgc = transform.Find("GroundCheckR");
        // The emission module is cached once; writes to its rateOverTime later control the
        // footSteps particle system.
        footEmission = footSteps.emission;
    }

    // Update is called once per frame
    void Update()
    {
        print(tamaMuteki);
        // While Gattack is set, the rest of the frame is skipped, so there is no ground check,
        // input handling or cooldown countdown until something clears the flag.
        if (anim.GetBool("Gattack"))
        {
            return;
        }
        if(anim.GetBool("Gattack") && isGround == false)
        {
            anim.SetBool("Gattack", false);
        }
        // OverlapCircle returns a collider or null, and Unity's object-to-bool conversion makes
        // isGround true when any collider on rLayer lies within checkRadius.
        isGround = Physics2D.OverlapCircle(groundCheck.position, checkRadius, rLayer);

        // While restraint is on, every attack and dash state is reset each frame and a double jump
        // stays available.
        if(Reference.refe.pr.restraint)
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
            // Unsmoothed axis value: -1, 0 or 1 from keys.
            float moveX = Input.GetAxisRaw("Horizontal");

            // The rising attack and the dash set their own x velocity further down, so walking
            // input must not overwrite it.
            if (!syouryuAttack && !dush)
            {
                rb.velocity = new Vector2(moveX * speed, rb.velocity.y);
            }
            if (moveX == 0)
            {
                anim.SetBool("walk", false);
            }
            else
            {
                anim.SetBool("walk", true);
            }

            // Facing is locked during an air attack or a dash, and with no input the last facing
            // is kept.
            if (!airAttack && !dush)
            {
                if (moveX > 0)
                {
                    leftWard = false;
                }
                else if (moveX < 0)
                {
                    leftWard = true;
                }
            }

            if (!airAttack && !dush)
            {
                if (!leftWard)
                {
                    // Flipping the x scale mirrors the sprite together with everything parented
                    // under this object.
                    gameObject.transform.localScale = new Vector2(1, 1);
                }
                else if (leftWard)
                {
                    gameObject.transform.localScale = new Vector2(-1, 1);
                }
            }

            if (isGround == true)
            {
                isJump = false;
                anim.SetBool("jump", false);
                anim.SetBool("jump2", false);
                anim.SetBool("jumpfall", false);
                anim.SetBool("Aattack", false);
                anim.SetBool("Aattack2", false);
            }

            // Stops a single press that starts a ground jump from also reaching the double jump
            // block in the same frame.
            bool jumped = false;
            if ((Input.GetKeyDown("z")||Input.GetKeyDown(KeyCode.Space)))
            {
                if (isGround == true)
                {
                    if (!airAttack && !dush)
                    {
                        anim.SetBool("dush", false);
                        dush = false;
                        Jump();
                        jumped = true;
                    }

                }
            }

            // A press in the air uses the double jump if it is unlocked in GManager and still
            // allowed.
            if (!jumped && (Input.GetKeyDown("z") || Input.GetKeyDown(KeyCode.Space)))
            {
                if (GManager.instance.doubleJump && doublejumpAllowed)
                {
                    if(!airAttack && !dush)
                    {
                        anim.SetBool("dush", false);
                        dush = false;
                        Jump2();
                        doublejumpAllowed = false;

                    }
                }

            }

            // Walking off a ledge without jumping leaves isJump false and so re-arms the double
            // jump; once y velocity turns negative, the fall animation replaces the jump
            // animations.
            if (isGround == false && !airAttack)
            {
                if (isJump == false)
                {
                    doublejumpAllowed = true;
                }
                if (rb.velocity.y < 0)
                {
                    anim.SetBool("jump", false);
                    anim.SetBool("jump2", false);
                    anim.SetBool("jumpfall", true);
                }
            }
            // Letting go of z while rising halves the upward speed for a shorter jump; for
            // example, 10 becomes 5.
            if (Input.GetKeyUp("z")&& rb.velocity.y > 0)
            {
                rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y * 0.5f);
            }

            // Landing ends both the air attack and the rising attack.
            if (isGround == true)
            {
                airAttack = false;
                syouryuAttack = false;
            }

            //syouryuattack
            if ((Input.GetKeyDown("x") && Input.GetKey(KeyCode.UpArrow)) && timeBtwAttack <= 0 && airAttack == false && syouryuAttack == false && dush == false && GManager.instance.taiku)
            {
                // Needs x with Up held, an expired cooldown, no air attack, rising attack or dash
                // already running, and taiku unlocked.
                SyouryuAttack();
                

            }
            // Keeps pushing forward at walking speed in the facing direction until landing clears
            // syouryuAttack.
            if(syouryuAttack)
            {
                if (!leftWard)
                {
                    rb.velocity = new Vector2(speed, rb.velocity.y);
                }
                else
                {
                    rb.velocity = new Vector2(-speed, rb.velocity.y);
                }
            }

            // A dash can start on the ground or in the air, but not during an air attack or
            // another dash.
            if ((Input.GetKeyDown("c") && GManager.instance.dush && airAttack == false && dush == false))
            {
                Dush();
            }
            // A dash moves at twice the walking speed, for example 10 units per second at speed 5,
            // until DushStop, damage or restraint clears dush.
            if (dush)
            {
                if (leftWard)
                {
                    rb.velocity = new Vector2(-speed * 2, rb.velocity.y);
                }
                else
                {
                    rb.velocity = new Vector2(speed * 2, rb.velocity.y);
                }
            }

            //airattack
            if ((Input.GetKeyDown("x") || Input.GetKeyDown(KeyCode.DownArrow)))
            {
                // Either x or Down alone starts an air attack while airborne.
                if (isGround == false && airAttack == false && dush == false)
                {
                    AirAttack1();
                }

            }

            // timeBtwAttack only counts down in frames where this branch fails, so it also keeps
            // falling below zero while airborne or dashing; for example, startTimeBtwAttack 0.3
            // blocks ground attacks for about 0.3 s of such frames.
            if (timeBtwAttack <= 0 && isGround == true && dush == false)
            {

                // With taiku, x without Up is a ground attack, because x with Up is the rising
                // attack; without taiku or dush, x alone attacks; with dush but no taiku, no
                // ground attack starts.
                if ((GManager.instance.taiku && Input.GetKeyDown("x") && !Input.GetKey(KeyCode.UpArrow)) || (!GManager.instance.taiku && !GManager.instance.dush && Input.GetKeyDown("x")))
                {

                    GroundAttack1();

                }
            }
            else
            {
                timeBtwAttack -= Time.deltaTime;
            }

            // && binds before ||, so dust is emitted when walking on the ground, or at any time
            // while dashing.
            if (moveX != 0 && isGround || dush)
            {
                footEmission.rateOverTime = 35;
            }
            else
            {
                footEmission.rateOverTime = 0;
            }
        }
    }
    /// <summary>
    /// Replaces y velocity with jumpPower and keeps x; it also re-arms the double jump.
    /// </summary>
    void Jump()
    {
        anim.SetBool("jumpfall", false);
        rb.velocity = new Vector2(rb.velocity.x, jumpPower);
        anim.SetBool("jump", true);
        doublejumpAllowed = true;
        isJump = true;
    }
    /// <summary>
    /// Same lift as Jump but leaves doublejumpAllowed alone; the caller clears it.
    /// </summary>
    void Jump2()
    {
        anim.SetBool("jumpfall", false);
        anim.SetBool("jump", false);
        rb.velocity = new Vector2(rb.velocity.x, jumpPower);
        anim.SetBool("jump2", true);
        isJump = true;
    }

    void JumpFall()
    {
        anim.SetBool("jump", false);
        anim.SetBool("jump2", false);
        anim.SetBool("jumpfall", true);
    }

    /// <summary>
    /// Starts the cooldown, sets Gattack and stops the player; Update then skips every frame until
    /// Gattack is cleared.
    /// </summary>
    public void GroundAttack1()
    {
        timeBtwAttack = startTimeBtwAttack;
        anim.SetBool("Gattack", true);
        rb.velocity = new Vector2(0, 0);
    }

    /// <summary>
    /// Always spawns the slash and plays attackSE; when slash is unlocked, it also fires a
    /// projectile that matches the facing.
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
        Instantiate(slash, firePoint.position, transform.rotation);
        GManager.instance.PlaySE(attackSE);
    }

    /// <summary>
    /// Only starts the animation and locks facing; airAttack stays true until landing, SyouryuEnd,
    /// damage or restraint.
    /// </summary>
    public void AirAttack1()
    {
        anim.SetBool("Aattack", true);
        airAttack = true;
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
        Instantiate(slash2, firePoint2.position, transform.rotation);
        GManager.instance.PlaySE(attackSE);
    }

    /// <summary>
    /// The 0.5-unit lift comes first so that the next frame's ground check is less likely to find
    /// ground, which would clear syouryuAttack at once.
    /// </summary>
    public void SyouryuAttack()
    {
        rb.position = new Vector2(rb.position.x, rb.position.y + 0.5f);
        anim.SetBool("Aattack2", true);
        airAttack = true;
        syouryuAttack = true;
        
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
        Instantiate(slash2, firePoint3.position, transform.rotation);
        GManager.instance.PlaySE(taikuSE);
        // x is zeroed here, but Update's syouryuAttack block sets the forward speed from the next
        // frame on.
        rb.velocity = new Vector2(0, jumpPower);
    }
    /// <summary>
    /// Clears only airAttack; syouryuAttack stays true until landing, so the forward push goes on
    /// while an air attack becomes possible again.
    /// </summary>
    public void SyouryuEnd()
    {
        airAttack = false;
    }

    /// <summary>
    /// Starts both the dash movement and dash invincibility: Muteki tag and layer with a
    /// half-transparent sprite. DushStop ends the movement and DushMutekiStop ends the
    /// invincibility, each on its own.
    /// </summary>
    public void Dush()        
    {
        anim.SetBool("Aattack", false);
        anim.SetBool("Aattack2", false);
        anim.SetBool("dush", true);
        dush = true;
        Instantiate(dushEffect, transform.position, transform.rotation);
        GManager.instance.PlaySE(dushSE);

        isInvincible = true;
        tag = "Muteki";
        gameObject.layer = LayerMask.NameToLayer("Muteki");
        sr.color = new Color(1, 1, 1, 0.5f);
    }

    /// <summary>
    /// Restores the Player layer, tag, vulnerability and full opacity.
    /// </summary>
    public void DushMutekiStop()
    {
        gameObject.layer = LayerMask.NameToLayer("Player");
        isInvincible = false;
        tag = "Player";
        sr.color = new Color(1, 1, 1, 1f);
    }

    public void DushStop()
    {
        anim.SetBool("dush", false);
        dush = false;
    }

    /// <summary>
    /// Hari, EnemyBullet and Boss tags deal damage; touching a Yuka platform parents the player to
    /// it so the platform carries the player along.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag.Equals("Hari") || col.gameObject.tag.Equals("EnemyBullet") || col.gameObject.tag.Equals("Boss"))
        {
            OnDamage();
        }

        if (col.gameObject.tag.Equals("Yuka"))
        {
            transform.parent = col.transform;
        }
    }

    /// <summary>
    /// Repeats the checks every frame of contact, so a hit lands again as soon as invincibility
    /// ends while still touching.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag.Equals("Enemy"))
        {
            return;
        }
        if (col.gameObject.tag.Equals("Hari") || col.gameObject.tag.Equals("EnemyBullet") || col.gameObject.tag.Equals("Boss"))
        {
            OnDamage();
        }

        if (col.gameObject.tag.Equals("Yuka"))
        {
            transform.parent = col.transform;
        }
    }
    /// <summary>
    /// Leaving any Yuka-tagged collider detaches the player from every parent.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag.Equals("Yuka"))
        {
            transform.parent = null;
        }
    }

    /// <summary>
    /// Sokusi kills at once, whatever the invincibility, and the damage checks below still run.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Sokusi"))
        {
            OnDead();
        }

        if (collision.CompareTag("Hari") || collision.CompareTag("EnemyBullet") || collision.CompareTag("Boss"))
        {
            OnDamage();
        }
        else if (collision.CompareTag("PlayerBullet"))
        {

        }
        else if (collision.CompareTag("Item1"))
        {

        }
    }
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Hari") || collision.CompareTag("EnemyBullet") || collision.CompareTag("Boss"))
        {
            OnDamage();
        }
        else if (collision.CompareTag("PlayerBullet"))
        {

        }
        else if (collision.CompareTag("Item1"))
        {

        }
    }

    /// <summary>
    /// While restrained, a hit starts WaitForBullet, which takes its own point of health, and
    /// nothing below runs.
    /// </summary>
    public void OnDamage()
    {
        if (Reference.refe.pr.restraint)
        {
            
            // The coroutine's first action sets tamaMuteki, so Stay calls on the following frames
            // return here until 0.2 s have passed.
            if (tamaMuteki == false)
            {
                StartCoroutine("WaitForBullet");
                return;
            }
            else
            {
                return;
            }
        }
        
        // Outside restraint, dash and post-hit invincibility block all damage.
        if (isInvincible)
        {
            return;
        }
        
        // PlayerHealth.health is static and shared; each hit that passes the checks above removes
        // exactly one point.
        PlayerHealth.health--;
        anim.SetBool("Gattack", false);
        anim.SetBool("Aattack", false);
        anim.SetBool("Aattack2", false);
        anim.SetBool("dush", false);
        airAttack = false;
        syouryuAttack = false;
        dush = false;
        doublejumpAllowed = true;
        // At zero or below, death takes the place of knockback and the invincibility coroutine.
        if (PlayerHealth.health <= 0)
        {
            OnDead();
            return;
        }

        // At 60 fps, a knockBackX of 600 gives 10 units per second; at 30 fps it gives 20.
        float knX = knockBackX * Time.deltaTime;
        float knY = knockBackY * Time.deltaTime;
        // The push goes back, away from the way the player faces.
        if (leftWard == true)
        {
            rb.velocity = new Vector2(knX, knY);
        }
        else if (leftWard == false)
        {
            rb.velocity = new Vector2(-knX, knY);
        }

        StartCoroutine("WaitForIt");
    }
    /// <summary>
    /// Sets the tag to Muteki for 0.2 s and plays damageSE, then restores the "Hosyoku" tag only if
    /// restraint still holds.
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
    /// Runs in three phases: 0.3 s stunned, red and without input; 1.7 s half-transparent but able
    /// to move; then full restore, for 2 s of invincibility in all.
    /// </summary>
    IEnumerator WaitForIt()
    {
        isInvincible = true;
        tag = "Muteki";
        gameObject.layer = LayerMask.NameToLayer("Muteki");
        GManager.instance.PlaySE(damageSE);
        anim.SetBool("damage", true);
        sr.color = new Color(1, 0, 0, 0.5f);
        canMove = false;
        yield return new WaitForSeconds(0.3f);
        canMove = true;
        anim.SetBool("damage", false);
        sr.color = new Color(1, 1, 1f, 0.5f);
        yield return new WaitForSeconds(1.7f);

        sr.color = new Color(1, 1, 1f, 1f);
        gameObject.layer = LayerMask.NameToLayer("Player");
        isInvincible = false;
        tag = "Player";
    }
    public void OnDead()
    {
        // A hit's WaitForIt must not give the dead player back its movement, colour and tag.
        StopCoroutine("WaitForIt");
        StartCoroutine("PlayerDeath");
    }
    /// <summary>
    /// Tags the player "Dead", makes the sprite fully transparent, freezes the body as kinematic
    /// and spawns des1 where it stood, then sets playerDead 1.5 s later.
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
        playerDead = true;
        yield return new WaitForSeconds(5f);
    }
}
