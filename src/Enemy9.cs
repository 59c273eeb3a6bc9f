/*
 * Bobs a hovering enemy up and down around its start point and keeps it facing the player while
 * its EnemyRestraint is not holding anyone. While a hold is on, it sets the Enemy9Hane flag and
 * calls OnIdle every frame instead; otherwise it clears that flag. The OnMushiFinish methods spawn
 * effects at kousokuPoint and play sounds.
 */
using UnityEngine;

public class Enemy9 : MonoBehaviour
{
    public Enemy9Hane e9h;

    public GameObject hane;

    public GameObject musiefe1;

    public GameObject musiefe2;

    public AudioClip kousokuSE;

    public EnemyRestraint er;

    public Transform kousokuPoint;

    public Rigidbody2D rb;

    public Animator anim;

    public Transform Enemy;

    public float pos1 = 30f;

    public float pos2 = -1;

    public float speed;

    Vector3 objPosition;

    void Start()
    {
        // The start position is the fixed centre of the bob; Update keeps x and z at these values.
        objPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (!er.follow)
        {
            e9h.KousokuKaijo();

            Vector3 playerPos = Reference.refe.playerPos.position;

            float distance = Vector3.Distance(Enemy.position, playerPos);

            // sinを使った単振動
            transform.position = new Vector3(
                objPosition.x,
                Mathf.Sin(Time.time) * speed + objPosition.y,
                objPosition.z);

            //現在のオブジェクトの座標から進行方向確認
            if (transform.position.x < playerPos.x)
            {
                transform.localScale = new Vector2(-1, 1);
            }
            else if (transform.position.x > playerPos.x)
            {
                transform.localScale = new Vector2(1, 1);
            }
        }
        else
        {
            e9h.MusiHane();

            er.OnIdle();
        }
    }

    public void OnMushiFinish1()
    {
        Instantiate(musiefe1, kousokuPoint.position, Quaternion.identity);

        // RandomYarareSE picks one of these four clips at random.
        GManager.instance.RandomYarareSE(GManager.instance.yarare1SE, GManager.instance.yarare2SE,GManager.instance.yarare3SE, GManager.instance.yarare4SE);

        GManager.instance.PlaySE(GManager.instance.kousoku2SE);
    }

    public void OnMushiFinish2()
    {
        Instantiate(musiefe2, kousokuPoint.position, Quaternion.identity);

        GManager.instance.PlaySE(GManager.instance.kousoku2SE);
    }
}
