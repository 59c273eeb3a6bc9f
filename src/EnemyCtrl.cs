/*
 * Tracks hit points for an enemy: player bullets cost 1, and a Hari-tagged trigger kills an
 * Enemy-tagged object outright. Once hp reaches 0, Update adds 10 to the score and runs OnDead.
 * OnDead frees a held player, plays downSE, lowers BossHealth, may drop an item, spawns an
 * explosion and destroys the object.
 */
using UnityEngine;

public class EnemyCtrl : MonoBehaviour
{
    SpriteRenderer sr;

    Rigidbody2D rb;

    public EnemyRestraint er;

    string hari = "Hari";

    string bullet = "PlayerBullet";

    string player = "Player";

    public GameObject hit1;

    public GameObject des1;

    public GameObject item;

    public AudioClip downSE;

    public int hp = 5; 

    private int addScore = 10;
    void Start()
    {
        sr = GetComponent<SpriteRenderer>(); 
    }

    void Update()
    {
        if (tag == "Dead" && er.follow)
        {
            Reference.refe.pr.OnRelease();
        }

        if (hp <= 0)
        {
            Score.scoreR += addScore;

            OnDead();
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Objects tagged Dead ignore every trigger.
        if (tag != "Dead")
        {
            if (collision.CompareTag(bullet))
            { // プレイヤーの弾
                TakeDamage(1);
            }

            if (collision.CompareTag(hari) && tag == "Enemy")
            { // 針
                OnDead();
            }

            if (collision.CompareTag(player))
            {
                return;
            }
        }
    }

    public void TakeDamage(int damage)
    {
        hp = hp - damage;

        sr.color = new Color(1f, 0f, 0f, 0.5f);

        // Invoke runs on scaled time, so the red tint lasts 0.1 seconds of game time as set by
        // Time.timeScale.
        Invoke("ReturnColor", 0.1f);

        Instantiate(hit1, transform.position, Quaternion.identity);
    }

    void ReturnColor()
    {
        // 元に戻す
        sr.color = new Color(1f, 1f, 1f, 1f);
    }

    public void OnDead()
    {
        if (er.follow) {
            Reference.refe.pr.OnRelease();
        }

        GManager.instance.PlaySE(downSE);

        er.follow = false;

        BossHealth.health--;

        // Random.Range with ints excludes the top value, so it returns 0 to 3 and an item drops
        // one time in four.
        if (Random.Range(0, 4) == 0 && tag == "Enemy" )
        {
            Instantiate(item, transform.position, transform.rotation);
        }

        Instantiate(des1, transform.position, Quaternion.identity); //当たった時爆発生成

        Destroy(gameObject);
    }
}
