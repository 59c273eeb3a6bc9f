/*
 * A stationary enemy that faces the stored leftWard direction and sets the animator's attack bool
 * while a living player is within pos1. When er.follow is true, it clears the bool and calls
 * er.OnIdle. Shots and sounds come from separate public methods. GeroHassya, GeroHassya2 and
 * GeroHassya3 spawn the straight, upper and lower shot for the current facing at firePoint, and
 * GeroHassya4 spawns tamaT for either facing. The OnKiss methods play sound effects through
 * GManager.instance.
 */
using UnityEngine;

public class Enemy17 : MonoBehaviour
{
    public EnemyRestraint er;
    public GameObject tamaL;
    public GameObject tamaLU;
    public GameObject tamaLD;
    public GameObject tamaR;
    public GameObject tamaRU;
    public GameObject tamaRD;
    public GameObject tamaT;
    public Transform firePoint;

    //プレイヤーとの距離によって弾を発射する
    public float pos1 = 30f;
    public Animator anim;
    private Vector3 playerPos;

    public bool leftWard = false;
    public AudioClip kissSE;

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



            // This class never changes leftWard, so the facing and the side each GeroHassya
            // variant picks stay as configured.
            if (leftWard)
            {
                transform.localScale = new Vector2(1, 1);
            }
            else
            {
                transform.localScale = new Vector2(-1, 1);
            }

            if (PlayerHealth.health > 0)
            {
                if (distance <= pos1 && distance >= -pos1 / 3)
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
        if (leftWard)
        {
            // Each variant reads leftWard when called, so all shots of one attack go the same way.
            Instantiate(tamaL, firePoint.position, Quaternion.identity);
        }
        else
        {
            Instantiate(tamaR, firePoint.position, Quaternion.identity);
        }
    }
       

    public void GeroHassya2()
    {
        if (leftWard)
        {
            Instantiate(tamaLU, firePoint.position, Quaternion.identity);
        }
        else
        {
            Instantiate(tamaRU, firePoint.position, Quaternion.identity);
        }     
    }

    public void GeroHassya3()
    {
        if (leftWard)
        {
            Instantiate(tamaLD, firePoint.position, Quaternion.identity);
        }
        else
        {
            Instantiate(tamaRD, firePoint.position, Quaternion.identity);
        }
    }

    public void GeroHassya4()
    {
        Instantiate(tamaT, firePoint.position, Quaternion.identity);
    }

    /// <summary>
    /// Plays two shared GManager clips back to back and none of this enemy's own.
    /// </summary>
    public void OnKissFinish()
    {
        GManager.instance.PlaySE(GManager.instance.kousoku2SE);
        GManager.instance.PlaySE(GManager.instance.yarare3SE);
    }

    public void OnKiss1()
    {
        GManager.instance.PlaySE(kissSE);
        // kissSE plays first, then a single call hands the four listed clips to RandomYarareSE.
        GManager.instance.RandomYarareSE(new AudioClip[] { GManager.instance.yarare1SE, GManager.instance.yarare2SE, GManager.instance.yarare6SE, GManager.instance.yarare12SE });
    }

    public void OnKiss2()
    {
        GManager.instance.PlaySE(kissSE);
        GManager.instance.PlaySE(GManager.instance.yarare3SE);
        
    }

    public void OnKiss3()
    {
        GManager.instance.PlaySE(kissSE);
    }
}
