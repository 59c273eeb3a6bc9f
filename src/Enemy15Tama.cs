/*
 * A summoned minion that stays still and carries the "Muteki" tag while it appears, then chases
 * the player. Start sets the tag and the spawn animation. Spawn switches the tag to "Boss" and
 * enables movement, after which Update faces the player and moves straight at them. It is
 * destroyed with bakuha once the player's health reaches zero, or, once active, on certain
 * contacts.
 */
using UnityEngine;

public class Enemy15Tama : MonoBehaviour
{
    public float speed = 1f;
    public bool leftWard = true;
    public GameObject bakuha;
    public GameObject syoukan;
    public AudioClip yarareSE;

    private Animator anim;
    private Rigidbody2D rb;


    //出てくるとき
    public bool spawn;

    private Vector3 playerPos;
    private float distance;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        anim.SetBool("spawn", true);
        spawn = true;
        this.tag = "Muteki";
    }

    // Update is called once per frame
    void Update()
    {
        //プレイヤーが死んだら消える
        if (PlayerHealth.health <= 0)
        {
            // Destroy is deferred, so the rest of this Update still runs this frame.
            OnDead();
        }

        //プレイヤーとの位置を比較
        playerPos = Reference.refe.playerPos.position;
        //プレイヤーとの距離を取る
        distance = Vector3.Distance(rb.position, playerPos);


        //プレイヤーが右側
        if (rb.position.x < playerPos.x)
        {
            leftWard = false;
        }
        //プレイヤーが左側
        else if (rb.position.x > playerPos.x)
        {
            leftWard = true;
        }

        if (leftWard)
        {
            transform.localScale = new Vector2(1, 1);
        }
        else
        {
            transform.localScale = new Vector2(-1, 1);
        }
        //移動
        float step = Time.deltaTime * speed;

        if (spawn == false)
        {
            // MoveTowards never overshoots. With speed 1 and a 0.02 s frame it advances 0.02 units
            // and stops exactly on the player.
            rb.position = Vector3.MoveTowards(rb.position, playerPos, step);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (spawn == false)
        {
            //拘束されてたら死ぬ
            if (collision.CompareTag("Hosyoku") || collision.CompareTag("PlayerBullet") || collision.CompareTag("Muteki") && Reference.refe.pr.restraint == true)
            {
                OnDead();
            }
        }

    }

    public void Spawn()
    {
        this.tag = "Boss";
        spawn = false;
        anim.SetBool("spawn", false);
    }

    void OnDead()
    {
        Instantiate(bakuha, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
