/*
 * A shooter that turns to face the player. Each Update sets leftWard from the player's x, mirrors
 * the sprite to match, and sets the animator's attack bool while a living player is within pos1.
 * GeroHassya plays attackSE and spawns the left or right shot at firePoint. When er.follow is
 * true, it clears the attack bool and calls er.OnIdle.
 */
using UnityEngine;

public class Enemy13 : MonoBehaviour
{
    public EnemyRestraint er;
    public GameObject tamaL;
    public GameObject tamaR;
    public Transform firePoint;

    //プレイヤーとの距離によって弾を発射する
    public float pos1 = 30f;
    public Animator anim;
    private Vector3 playerPos;

    public bool leftWard = false;
    public AudioClip attackSE;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (er.follow == false)
        {

            //プレイヤーとの位置を比較
            playerPos = Reference.refe.playerPos.position;
            //プレイヤーとの距離を取る
            float distance = Vector3.Distance(transform.position, playerPos);


            //プレイヤーが右側
            if (transform.position.x < playerPos.x)
            {
                leftWard = false;
            }
            //プレイヤーが左側
            else if (transform.position.x > playerPos.x)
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

            //プレイヤーとの距離によって弾を発射する
            if (PlayerHealth.health > 0)
            {
                // The attack bool is rewritten every frame, so leaving range or the player's death
                // stops the attack animation on the next Update.
                if (distance <= pos1 && distance >= -pos1)
                {
                    anim.SetBool("attack", true);
                }
                else
                {
                    anim.SetBool("attack", false);
                }

            }
            else if (PlayerHealth.health <= 0)
            {
                anim.SetBool("attack", false);
            }
        }
        else
        {
            anim.SetBool("attack", false);
            er.OnIdle();
        }

    }

    public void GeroHassya()
    {
        // The sound plays before the spawn and for either facing.
        GManager.instance.PlaySE(attackSE);
        if (leftWard)
        {

            Instantiate(tamaL, firePoint.position, Quaternion.identity);
        }
        else
        {
            Instantiate(tamaR, firePoint.position, Quaternion.identity);
        }


    }
}
