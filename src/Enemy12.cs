/*
 * A stationary shooter that faces the direction stored in leftWard and turns the animator's attack
 * bool on while a living player is within pos1. The shot itself comes from GeroHassya, which
 * spawns tamaL or tamaR at firePoint. This class never changes leftWard, so facing stays as set on
 * the component. When er.follow is true, the attack bool is cleared.
 */
using UnityEngine;

public class Enemy12 : MonoBehaviour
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



            if (leftWard)
            {
                // A scale x of 1 is the left-facing pose and -1 mirrors it to the right.
                // GeroHassya reads the same flag, so shots match the facing.
                transform.localScale = new Vector2(1, 1);
            }
            else
            {
                transform.localScale = new Vector2(-1, 1);
            }

            if (PlayerHealth.health > 0)
            {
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
        }

    }

    public void GeroHassya()
    {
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
