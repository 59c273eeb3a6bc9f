/*
 * A shot that flies in a straight line toward where the player was when it spawned. It explodes
 * into bakuha on touching the player, a Hosyoku-tagged object or ground.
 */
using UnityEngine;

public class Enemy11Tama : MonoBehaviour
{
    public float speed = 1f;
    public GameObject bakuha;

    private Animator anim;
    private Rigidbody2D rb;

    //弾の向ける向き
    public Vector3 tamaVec;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        // The aim is fixed here, and normalizing it makes the travel rate equal speed units per
        // second whatever the distance.
        tamaVec = (Reference.refe.player.transform.position - transform.position).normalized;
    }

    // Update is called once per frame
    void Update()
    {
        //移動
        float step = Time.deltaTime * speed;
        // Translate works in the object's own space, which matches world space for the identity
        // rotation the shots are spawned with.
        transform.Translate(tamaVec * step);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") || collision.CompareTag("Hosyoku") || collision.CompareTag("Ground"))
        {
            Instantiate(bakuha, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
