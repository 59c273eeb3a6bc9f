/*
 * Moves a 2D character. Update reads input, treats zero vertical velocity as grounded, and allows
 * one ground jump plus one extra mid-air jump; FixedUpdate then applies the stored horizontal
 * speed and keeps the vertical velocity. Touching an object tagged "Yuka" parents the character to
 * it so it moves along, and leaving that object clears the parent.
 */
using UnityEngine;

public class DoubleJump : MonoBehaviour
{
    [SerializeField]
    private float moveSpeed = 5;

    [SerializeField]
    private float jumpPower = 20;

    private float dirx;

    private Rigidbody2D rb;
    private Animator anim;

    private bool doublejumpAllowed;

    private bool ontheGround; 

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if(rb.velocity.y == 0)
        {
            ontheGround = true;
        }
        else
        {
            ontheGround = false;
        }

        if(ontheGround)
        {
            anim.SetBool("jump", false);
            doublejumpAllowed = true;
        }

        // The ground jump uses GetKey, so holding the key jumps again on landing; the mid-air jump
        // needs a fresh press and is then spent until grounded.
        if (ontheGround && Input.GetKey(KeyCode.UpArrow))
        {
            Jump();
        }
        else if (doublejumpAllowed && Input.GetKeyDown(KeyCode.UpArrow))
        {
            Jump();
            doublejumpAllowed = false;
        }

        dirx = Input.GetAxis("Horizontal") * moveSpeed;

        // Releasing the key while rising halves the upward speed, e.g. 20 becomes 10, which gives
        // shorter hops.
        if(Input.GetKeyUp(KeyCode.UpArrow) && rb.velocity.y > 0)
        {
            rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y * 0.5f);
        }
    }

    private void FixedUpdate()
    {
        rb.velocity = new Vector2(dirx, rb.velocity.y);
    }

    private void Jump()
    {
        anim.SetBool("jump", true);
        rb.velocity = new Vector2(rb.velocity.x,   jumpPower);
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag.Equals("Yuka"))
        {
            transform.parent = col.transform;
        }
    }
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag.Equals("Yuka"))
        {
            transform.parent = null;
        }
    }
}
