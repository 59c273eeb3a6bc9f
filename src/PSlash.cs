/*
 * Follows the object named "FirePoint" at the offset it spawned with and destroys itself after 0.1
 * s. On touching an "Enemy" or "Boss", it plays hitSE and is destroyed early.
 */
using UnityEngine;

public class PSlash : MonoBehaviour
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

        // Captured once so the effect keeps its spawn position relative to FirePoint as that
        // object moves.
        offset = transform.position - firePoint.transform.position;
        Destroy(this.gameObject, 0.1f);
    }

    // Update is called once per frame
    void Update()
    {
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
