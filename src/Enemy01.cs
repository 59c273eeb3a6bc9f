/*
 * Patrols left and right. It reverses when flipCheck touches ground, or when groundCheck hits
 * while groundCheck2 misses. It then sets facing and horizontal velocity from LR.
 */
using UnityEngine;

public class Enemy01 : MonoBehaviour
{
    public float speed;
    public Rigidbody2D rb;

    public bool LR;

    public HitChecker flipCheck;
    public HitChecker groundCheck;
    public HitChecker groundCheck2;

    int flipx;
    void Update()
    {
        

        if (flipCheck.isGroundHit || (groundCheck.isGroundHit && !groundCheck2.isGroundHit))
        {
            LR = !LR;

        }

        // LR true gives +speed with a mirrored scale; false gives -speed.
        flipx = -1;

        if (LR)
        {
            flipx = 1;

            transform.localScale = new Vector2(-1, 1);
        }

        else
        {
            transform.localScale = new Vector2(1, 1);
        }

        rb.velocity = new Vector2(flipx * speed, rb.velocity.y);
    }
}
