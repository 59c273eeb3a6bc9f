/*
 * Tracks an enemy's hit points, tints it and spawns a hit effect on each hit, and on death plays
 * downSE, spawns des1 and destroys it. Bullet triggers call TakeDamage, and Update notices hp at
 * or below zero and adds addScore to Score.scoreR before calling OnDead. Touching a "Hari" tag
 * calls OnDead at once, with no score. Every death, scored or not, lowers BossHealth.health by
 * one.
 */
using UnityEngine;

public class Enemy0Ctrl : MonoBehaviour
{
    private string hari = "Hari";
    private string bullet = "PlayerBullet";
    private string  player = "Player";
    public int hp = 5;
    private SpriteRenderer sr;
    private Rigidbody2D rb;
    public int addScore = 10;
    public GameObject hit1;
    public GameObject des1;
    public AudioClip downSE;

    // Use this for initialization
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (hp <= 0)
        {
            Score.scoreR += addScore;
            OnDead();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {   
        if(collision.CompareTag(bullet))
        {
            TakeDamage(1);
        }
        else if(collision.CompareTag(hari))
        {
            OnDead();
        }
        else if(collision.CompareTag(player))
        {

        }
    }

    public void TakeDamage(int damage)
    {
        hp -= damage;
        sr.color = new Color(1, 0, 0, 0.5f);
        // ReturnColor restores opaque white 0.1 s later, and each hit schedules its own reset.
        Invoke("ReturnColor", 0.1f);
        Instantiate(hit1, transform.position, Quaternion.identity);
    }

    private void ReturnColor()
    {
        sr.color = new Color(1, 1, 1, 1);
    }

    public void OnDead()
    {
        BossHealth.health--;
        GManager.instance.PlaySE(downSE);
        Instantiate(des1, transform.position, Quaternion.identity);
        Destroy(this.gameObject);
    }
}
