/*
 * An enemy that answers any bullet, its own side's or the player's, by starting its spawn attack.
 * Update scans a box of size saizu at boxpoint on the grab layers, and the trigger and collision
 * callbacks test the same two tags. Attack sets isAttack and the animator's spawn bool. Spawn
 * creates the enemy prefab at spawnPoint, and AttackEnd clears both, so no new attack can start
 * until AttackEnd runs.
 */
using UnityEngine;

public class Enemy15 : MonoBehaviour
{
    public Rigidbody2D rb;
    public Transform spawnPoint;
    public Animator anim;

    private Vector3 playerPos;
    private Vector3 enemyPos;
    private float distance;
    private float t;
    private float attackCount;
    public GameObject enemy;

    public bool isAttack;

    private RaycastHit2D grabcheck;
    public LayerMask grab;
    public Vector2 saizu;
    public Transform boxpoint;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //自分を飛ばさないように
        Physics2D.queriesStartInColliders = false;
        //以下の処理では指定した範囲に触れていたら反応する
        Collider2D[] colls = Physics2D.OverlapBoxAll(boxpoint.position, saizu, 0, grab);
        // Every detection path passes through the isAttack check, so several bullets in the same
        // frame start only one attack.
        foreach (var coll in colls)
        {
            //弾以外ならスルー
            if (coll.CompareTag("EnemyBullet") || coll.CompareTag("PlayerBullet"))
            {
                //攻撃中でなければ攻撃
                if (isAttack == false)
                {
                    Attack();
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("EnemyBullet") || collision.CompareTag("PlayerBullet"))
        {
            //攻撃中でなければ攻撃
            if (isAttack == false)
            {
                Attack();
            }
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        //衝突したオブジェクトのタグが弾の時
        if (col.gameObject.tag.Equals("PlayerBullet") || col.gameObject.tag.Equals("EnemyBullet"))
        {
            //攻撃中でなければ攻撃
            if (isAttack == false)
            {
                Attack();
            }
        }
    }

    void OnCollisionStay2D(Collision2D col)
    {
        //とまっていてもここにいれば
        if (col.gameObject.tag.Equals("PlayerBullet") || col.gameObject.tag.Equals("EnemyBullet"))
        {
            //攻撃中でなければ攻撃
            if (isAttack == false)
            {
                Attack();
            }
        }
    }

    void OnDrawGizmos()
    {
        //OnDrawGizmosはScene上に図形表示できる。
        Gizmos.color = new Color(0, 1, 0, 0.5f);
        // The cube has the same position and size as the detection box, which shows the scan area
        // in the editor.
        Gizmos.DrawCube(boxpoint.position, saizu);
    }

    public void Attack()
    {
        isAttack = true;
        anim.SetBool("spawn", true);
    }

    void Spawn()
    {
        Instantiate(enemy, spawnPoint.position, Quaternion.identity);
    }

    void AttackEnd()
    {
        isAttack = false;
        anim.SetBool("spawn", false);
    }
}
