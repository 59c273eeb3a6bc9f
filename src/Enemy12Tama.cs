using UnityEngine;

/// <summary>
/// Shot that keeps a constant velocity and bursts on the player, "Hosyoku" or ground.
/// </summary>
public class Enemy12Tama : MonoBehaviour
{
    public GameObject bakuha;
    public Rigidbody2D rb;

    //横スピード
    public float Xspeed = 10f;

    //縦スピード
    public float Yspeed;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Velocity is set again every frame, so gravity and collisions cannot change its path.
        rb.velocity = new Vector2(Xspeed, Yspeed);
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
