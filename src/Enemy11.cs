/*
 * Moves a flying enemy in a diagonal zigzag inside fixed world bounds. While a living player is
 * near, it fires the tama prefab from firePoint on a timer. While er.follow is false, each Update
 * advances the fire timer, then steps x and y independently and reverses each axis when it passes
 * its bound. Otherwise it only calls er.OnIdle. OnMedamaFinish1 and OnMedamaFinish2 spawn effect
 * prefabs at kousokuPoint.
 */
using UnityEngine;

public class Enemy11 : MonoBehaviour
{
    public Transform kousokuPoint;
    public GameObject musiefe1;
    public GameObject musiefe2;

    public EnemyRestraint er;
    public AudioClip kousokuSE;

    //移動速度
    public float pos1 = 30f;

    public float moveSpeed = 3f;
    public float speedXR = 4f;
    public float speedXL = -4f;
    private bool moveRight = true;

    public float moveUpSpeed = 3f;
    public float speedYU = 4f;
    public float speedYD = -4f;
    private bool moveUp = true;



    //弾
    public Transform Enemy;

    public GameObject tama;
    public float dir;
    public Transform firePoint;
    private float currentTime;
    public float targetTime = 2f;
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
            Vector3 playerPos = Reference.refe.playerPos.position;
            //プレイヤーとの距離を取る
            float distance = Vector3.Distance(Enemy.position, playerPos);

            //プレイヤーとの距離によって弾を発射する
            if (PlayerHealth.health > 0)
            {
                currentTime += Time.deltaTime;
                // With targetTime 2, a player within pos1 is shot at most once every 2 seconds.
                // Time keeps building while the player is out of range, so the first shot on
                // entering range can come at once.
                if (distance <= pos1 &&  currentTime >= targetTime)
                {
                    Instantiate(tama, firePoint.position, Quaternion.identity);
                    currentTime = 0;
                }
            }
            else if (PlayerHealth.health <= 0)
            {
                // Resetting here makes the first shot wait a full targetTime after health rises
                // above zero again.
                currentTime = 0;
            }

            //右へ移動
            if (transform.position.x > speedXR)
            {
                moveRight = false;
            }

            //左へ移動
            if (transform.position.x < speedXL)
            {
                moveRight = true;
            }

            //横移動
            if (moveRight)
            {
                //右へ
                transform.position = new Vector2(transform.position.x + moveSpeed * Time.deltaTime, transform.position.y);
            }
            else
            {
                //左へ
                transform.position = new Vector2(transform.position.x - moveSpeed * Time.deltaTime, transform.position.y);
            }

            //上へ移動
            if (transform.position.y > speedYU)
            {
                moveUp = false;
            }

            //下へ移動
            if (transform.position.y < speedYD)
            {
                moveUp = true;
            }

            //縦移動
            if (moveUp)
            {
                //上へ
                transform.position = new Vector2(transform.position.x, transform.position.y + moveUpSpeed * Time.deltaTime);
            }
            else
            {
                //下へ
                transform.position = new Vector2(transform.position.x, transform.position.y - moveUpSpeed * Time.deltaTime);
            }
        }
        else
        {
            er.OnIdle();
        }

    }

    public void OnMedamaFinish1()
    {
        Instantiate(musiefe1, kousokuPoint.position, Quaternion.identity);
    }

    public void OnMedamaFinish2()
    {
        Instantiate(musiefe2, kousokuPoint.position, Quaternion.identity);
    }
}
