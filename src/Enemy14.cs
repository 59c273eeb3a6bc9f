/*
 * A flying enemy that drifts sideways, bobs above its starting height and turns around on a timer.
 * While a living player is within pos1, it fires a three-shot spread from firePoint toward its
 * facing every targetTime seconds. Start records the starting y. Each Update sets x velocity from
 * leftWard, writes y directly, advances the flip and fire timers and calls GeroHassya. When
 * er.follow is true, it stops and calls er.OnIdle. OnMedamaFinish1 and OnMedamaFinish2 spawn
 * effects at kousokuPoint and play kousokuSE.
 */
using UnityEngine;

public class Enemy14 : MonoBehaviour
{
    public Transform kousokuPoint;
    public EnemyRestraint er;
    public GameObject tamaL;
    public GameObject tamaLU;
    public GameObject tamaLD;
    public GameObject tamaR;
    public GameObject tamaRU;
    public GameObject tamaRD;
    public Transform firePoint;

    //プレイヤーとの距離によって弾を発射する
    public float pos1 = 30f;
    public bool leftWard;

    public float speed;
    public Rigidbody2D rb;

    public float MovingDistance = 20f;
    private float StartPos;

    public float flipTime = 6f;
    private float idouTime;
    public float targetTime = 2f;
    private float currentTime;
    public GameObject musiefe1;
    public GameObject musiefe2;

    public AudioClip kousokuSE;

    // Start is called before the first frame update
    void Start()
    {
        // StartPos is the lowest point of the bob, so the enemy's placed height sets the band it
        // flies in.
        StartPos = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        if (er.follow == false)
        {
            //プレイヤーとの位置を比較
            Vector3 playerPos = Reference.refe.playerPos.position;
            //プレイヤーとの距離を取る
            float distance = Vector3.Distance(transform.position, playerPos);

            if (leftWard)
            {
                transform.localScale = new Vector2(1, 1);
                rb.velocity = new Vector2(-speed, rb.velocity.y);
            }
            else
            {
                transform.localScale = new Vector2(-1, 1);
                rb.velocity = new Vector2(speed, rb.velocity.y);
            }

            // Writing rb.position overrides any vertical velocity. PingPong of Time.time * 2
            // climbs 2 units per second, so with MovingDistance 20 the y swings from StartPos to
            // StartPos + 20 over 10 seconds and back.
            rb.position = new Vector2(rb.position.x, StartPos + Mathf.PingPong(Time.time * 2, MovingDistance));

            //idouTimeが一定以上経ったら
            idouTime += Time.deltaTime;
            // With flipTime 6, the direction reverses every 6 seconds of active time. The timer
            // does not advance while er.follow is true.
            if (idouTime >= flipTime)
            {
                if (leftWard)
                {
                    leftWard = false;
                }
                else
                {
                    leftWard = true;
                }

                idouTime = 0f;
            }

            //プレイヤーとの距離によって弾を発射する
            if (PlayerHealth.health > 0)
            {
                currentTime += Time.deltaTime;
                // Time keeps building while the player is out of range, so a volley can fire at
                // once when the player comes within pos1.
                if (distance <= pos1 && currentTime >= targetTime)
                {
                    GeroHassya();
                    currentTime = 0;
                }
            }
            else if (PlayerHealth.health <= 0)
            {
                currentTime = 0;
            }
        }
        else
        {
            rb.velocity = Vector2.zero;
            er.OnIdle();
        }

    }

    public void GeroHassya()
    {
        if (leftWard)
        {

            Instantiate(tamaL, firePoint.position, Quaternion.identity);
            Instantiate(tamaLU, firePoint.position, Quaternion.identity);
            Instantiate(tamaLD, firePoint.position, Quaternion.identity);
        }
        else
        {
            Instantiate(tamaR, firePoint.position, Quaternion.identity);
            Instantiate(tamaRU, firePoint.position, Quaternion.identity);
            Instantiate(tamaRD, firePoint.position, Quaternion.identity);
        }

    }

    public void OnMedamaFinish1()
    {
        Instantiate(musiefe1, kousokuPoint.position, Quaternion.identity);
        GManager.instance.PlaySE(kousokuSE);
    }

    public void OnMedamaFinish2()
    {
        Instantiate(musiefe2, kousokuPoint.position, Quaternion.identity);
        GManager.instance.PlaySE(kousokuSE);
    }
}
