/*
 * Turns this shooter to face the player each frame, and sets the animator's attack flag while the
 * player is alive and within pos1 of the Enemy transform. Attack1 spawns one of two projectile
 * prefabs at firePoint, depending on which side the player is on, then plays attackSE.
 */
using UnityEngine;

public class Enemy7 : MonoBehaviour
{
    public GameObject ball;

    public GameObject ball2;

    public Transform firePoint;

    public AudioClip attackSE;

    public Animator anim;
    public Transform Enemy;


    public float pos1 = 30f;

    public float pos2 = -1;

    // Update is called once per frame
    void Update()
    {
        Vector3 playerPos = Reference.refe.playerPos.position;
        // Distance is measured from the Enemy field's transform, while facing below uses this
        // object's own transform.
        float distance = Vector3.Distance(Enemy.position, playerPos);

        // 現在のオブジェクトの座標から進行方向確認
        if (transform.position.x < playerPos.x)
        {
            transform.localScale = new Vector2(-1, 1);
        }
        else if (transform.position.x > playerPos.x)
        {
            transform.localScale = new Vector2(1, 1);
        }


        // With pos1 at 30, a player 25 units away sets attack true and one 31 units away sets it
        // false.
        if (PlayerHealth.health > 0)
        {
            if (distance <= pos1)
            {
                anim.SetBool("attack", true);
            }
            else
            {
                anim.SetBool("attack", false);
            }
        }
        else
        {

            if (PlayerHealth.health <= 0)
            {
                anim.SetBool("attack", false);
            }
        }
    }

    public void Attack1()
    {
        // If the player is to the right, ball2 spawns; if to the left, ball spawns; at equal x
        // nothing spawns, but attackSE still plays.
        if (transform.position.x < Reference.refe.playerPos.position.x)
        {
            //弾を生成して発射
            Instantiate(ball2, firePoint.position, transform.rotation);
        }
        else
        {
            //弾を生成して発射
            if (transform.position.x > Reference.refe.playerPos.position.x)
            {
                Instantiate(ball, firePoint.position, transform.rotation);
            }
        }

        GManager.instance.PlaySE(attackSE);
    }
}
