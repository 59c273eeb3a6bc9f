/*
 * Combines a forward ray grab with a timed hold. When the ray along the facing direction hits a
 * Hosyoku-tagged collider, gravity switches to juuryoku1 and the hit object is moved onto this
 * body every frame. Touching a Player, Hosyoku or Muteki object starts the hold: the layer becomes
 * Muteki, the body faces the contact and, on a fresh timer, the OnRestraint chain runs. Update
 * only advances the stage flags over time, the chain reads them to decide how far to go, and
 * pr.aboutMissing ends the hold.
 */
using UnityEngine;

public class EnemyRestraintA4 : MonoBehaviour
{
    // 0 feild→kouso1→kousoku2→kousoku3→idle

    // 0 idle

    public float ktime1 = 8.25f;

    public float ktime2 = 13f;

    public float ktime3 = 20f;

    public float juuryoku1 = 4f;

    public float juuryoku2 = 4f;

    public PRestraint pr;

    public Rigidbody2D rb;
    
    public Animator anim;

    public SpriteRenderer sr;

    public bool follow;

    public AudioClip kousokuSE;

    /// <summary>
    /// Seconds since the hold started; zeroed on every frame without a hold.
    /// </summary>
    public float kousokuTime;

    public PlayerHealth playerHealth;

    public bool kt1;

    public bool kt2;

    public bool kt3;

    public bool kt4;

    public float rayDist;

    public float juuryoku3;

    /// <summary>
    /// Set by the ray hit and cleared only by ReleaseRestraint; while it is set, no new ray is
    /// cast.
    /// </summary>
    public bool grabbed;

    public float speed;

    RaycastHit2D grabcheck;

    public LayerMask notgrabbed; // 掴まれないマスク

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!grabbed)
        {

            // Vector2.right times the scale gives (scale.x, 0), so with a scale x of -1 the ray
            // points left; its length is rayDist.
            grabcheck = Physics2D.Raycast(transform.position, Vector2.right * transform.localScale, rayDist);

            if (grabcheck.collider != null && grabcheck.collider.tag == "Hosyoku")
            {
                grabbed = true;
                rb.gravityScale = juuryoku1;
            }
        }

        if (grabbed)
        {
            //アームにオブジェクトが追従しているように見せる。
            grabcheck.collider.gameObject.transform.position = transform.position;
        }

        if (follow)
        {
            kousokuTime += Time.deltaTime; // 緊縛されてからの時間のカウント

            // With default bounds, at 15 seconds the middle check below clears kt2 and sets kt3,
            // so the next OnRestraint call runs on to OnFinish.
            if (kousokuTime >= ktime3)
            {
                kt3 = false;
                kt4 = true;
            }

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
                kt1 = true;
            }

            if (pr.aboutMissing)
            {
                ReleaseRestraint(); //緊縛解除
            }
        }
        else // クールタイム
        {
            // Not holding restores juuryoku2 gravity, zeroes the timer and clears the later stage
            // flags and all four animator flags, so the next hold starts from stage one.
            rb.gravityScale = juuryoku2;

            kousokuTime = 0f;

            kt2 = false;
            kt3 = false;
            kt4 = false;

            anim.SetBool("kousoku1", false);
            anim.SetBool("kousoku2", false);
            anim.SetBool("kousoku3", false);
            anim.SetBool("kousoku4", false);
        }
    }

    /// <summary>
    /// Editor preview of the grab ray.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawLine(transform.position, transform.position + Vector3.right * transform.localScale.x * rayDist);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag.Equals("Player") || col.gameObject.tag.Equals("Hosyoku") || col.gameObject.tag.Equals("Muteki"))
        { // プレイヤーかホーちゃんかムテキに反応
            if (follow)
            { // 一回だけ処理をする
                return;
            }

            if (!follow)
            { // 緊縛処理を一回だけ読み込みたい
                follow = true;

                gameObject.layer = LayerMask.NameToLayer("Muteki"); // ムテキレイヤーに切り替える(プレイヤーの攻撃判定を付ける)

                if (transform.position.x < col.gameObject.transform.position.x )
                { // 左向き
                    transform.localScale = new Vector2(-1f, 1f);
                }
                else if (transform.position.x > col.gameObject.transform.position.x)
                { // 右向き
                    transform.localScale = new Vector2(1f, 1f);
                }

                // The timer is 0 after the cooldown branch, so this runs only on the first contact
                // of each hold.
                if (kousokuTime <= 0f)
                { // 最初の予備動作だけ

                    OnRestraint();
                }
            }
        }
    }
    /// <summary>
    /// Stay repeats the Enter logic, so a contact still present after a release starts a new hold
    /// without a fresh Enter.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag.Equals("Player") || col.gameObject.tag.Equals("Hosyoku") || col.gameObject.tag.Equals("Muteki"))
        { // プレイヤーかホーちゃんかムテキに反応
            if (follow)
            { // 一回だけ処理をする
                return;
            }

            if (!follow)
            { // 緊縛処理を一回だけ読み込みたい
                follow = true;

                gameObject.layer = LayerMask.NameToLayer("Muteki"); // ムテキレイヤーに切り替える(プレイヤーの攻撃判定を付ける)

                if (transform.position.x < col.gameObject.transform.position.x)
                { // 左向き
                    transform.localScale = new Vector2(-1f, 1f);
                }
                else if (transform.position.x > col.gameObject.transform.position.x)
                { // 右向き
                    transform.localScale = new Vector2(1f, 1f);
                }

                if (kousokuTime <= 0f)
                { // 最初の予備動作だけ

                    OnRestraint();
                }
            }
        }
    }

    /// <summary>
    /// Each link sets its animator stage, plays kousokuSE and stops the body, then goes on only if
    /// the next kt flag is set. With only kt2 set, one call plays kousokuSE twice and ends at
    /// kousoku2.
    /// </summary>
    public void OnRestraint()
    { // 触れたその場ですぐに実行

        anim.SetBool("kousoku1", true);

        GManager.instance.PlaySE(kousokuSE);

        rb.velocity = Vector3.zero; // 移動値を0にして止める

        if (kt2)
        {
            OnRestraint2();
        }
    }

    public void OnRestraint2()
    {
        anim.SetBool("kousoku1", false);
        anim.SetBool("kousoku2", true);

        GManager.instance.PlaySE(kousokuSE);

        rb.velocity = Vector3.zero; // 移動値を0にして止める

        if (kt3)
        {
            OnFinish();
        }
    }

    public void OnFinish()
    {
        anim.SetBool("kousoku2", false);
        anim.SetBool("kousoku3", true);

        GManager.instance.PlaySE(kousokuSE);

        rb.velocity = Vector3.zero; // 移動値を0にして止める

        // Player health drops to 0 whenever the chain reaches this stage.
        PlayerHealth.health = 0; // プレイヤーーのHPを0にする

        if (kt4)
        {
            OnIdle();
        }
    }

    /// <summary>
    /// Last link: swaps kousoku3 for kousoku4; the cooldown branch clears kousoku4 once follow is
    /// false.
    /// </summary>
    public void OnIdle()
    { // 緊縛後の行動選択

        anim.SetBool("kousoku3", false);
        anim.SetBool("kousoku4", true);

        rb.velocity = Vector3.zero; // 移動値を0にして止める
    }

    /// <summary>
    /// Also drops the grab and restores juuryoku2 gravity; kousoku4 is left for the cooldown branch
    /// on the next frame.
    /// </summary>
    void ReleaseRestraint()
    {
        grabbed = false;

        rb.gravityScale = juuryoku2;

        follow = false; // キャラを緊縛解除状態にする

        anim.SetBool("kousoku1", false);
        anim.SetBool("kousoku2", false);
        anim.SetBool("kousoku3", false);

        gameObject.layer = LayerMask.NameToLayer("Enemy"); // ムテキレイヤーを無効化する(プレイヤーの攻撃を無視する)
    }
}
