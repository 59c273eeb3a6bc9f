/*
 * A walker that moves at speed in the LR direction. It reverses when flipCheck hits ground, or
 * when groundCheck touches ground while groundCheck2 does not. When er.follow is true, it stops
 * horizontally and calls er.OnIdle instead.
 */
using UnityEngine;

public class Enemy16 : MonoBehaviour
{
    public EnemyRestraint er;
    public float speed;
    public Rigidbody2D rb;

    //反対側に行く処理
    public bool LR;
    public HitChecker flipCheck;
    public HitChecker groundCheck;
    public HitChecker groundCheck2;
    private int flipx;//回転する用

    public Animator anim;

    // Update is called once per frame
    void Update()
    {
        if (er.follow == false)
        {
            //当たったら反転
            if (flipCheck.isGroundHit || (groundCheck.isGroundHit && groundCheck2.isGroundHit == false))
            {
                LR = !LR;
            }

            flipx = -1;
            // LR true gives flipx 1 and scale x -1, so velocity.x = speed. LR false mirrors both.
            if (LR)
            {
                //左向きになる
                flipx = 1;
                this.transform.localScale = new Vector2(-1, 1);
            }
            else
            {
                this.transform.localScale = new Vector2(1, 1);
            }

            rb.velocity = new Vector2(flipx * speed, rb.velocity.y);
            anim.SetBool("walk", true);
        }
        else
        {
            rb.velocity = new Vector2(0, rb.velocity.y);
            er.OnIdle();
        }

    }
}
