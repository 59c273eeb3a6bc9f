/*
 * Follows "FirePoint" at its spawn offset, with a lifetime chosen in Start from the controller
 * reached through Reference.refe: 0.4 s when syouryuAttack is set, otherwise 0.1 s. Touching an
 * "Enemy" or "Boss" plays hitSE and destroys it at once.
 */
using UnityEngine;

public class PSlash2 : MonoBehaviour
{
    public AudioClip hitSE;

    GameObject firePoint;
    Vector3 offset;

    Animator anim;
    Rigidbody2D rb;



    // Start is called before the first frame update
    void Start()
    {
        firePoint = GameObject.Find("FirePoint");

        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();

        offset = transform.position - firePoint.transform.position;
        //syouryuを所持したら攻撃の持続時間を変える
        if (Reference.refe.pc.syouryuAttack)
        {
            Destroy(this.gameObject, 0.4f);
        }
        else
        {
            Destroy(this.gameObject, 0.1f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Re-applies the spawn offset each frame so the slash moves with FirePoint.
        transform.position = firePoint.transform.position + offset;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy") || collision.CompareTag("Boss"))
        {
            GManager.instance.PlaySE(hitSE);
            Destroy(gameObject);
        }
    }
}
