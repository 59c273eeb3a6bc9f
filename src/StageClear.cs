/*
 * Stage-clear object: it rests while grounded, falls at gra once down seconds have passed, and at
 * that moment adds the stage score to GManager, unlocks progress once, then fades to goHome.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class StageClear : MonoBehaviour
{
    //SEなっとく
    public AudioClip stageclearSE;

    //フェード
    private SceneFader sceneFader;

    // 落ちるまでのカウント 
    public float count;

    //Rigidbodyの参照取る用
    private Rigidbody2D rb;

    private BoxCollider2D box;

    //落下する時間
    public float down = 2f;

    //落下する時の重力
    public float gra;

    //帰る場所決め
    public string goHome = "Stage02 1";

    //n回だけ取得する用
    public bool kagi;
    //
    public bool getKey;

    //どのクリアか
    public int clearNo;

    // 接地
    public bool IsGround;
    // 地面、足場レイヤー
    public Transform groundCheck;               //足場となる
    public float checkRadius;                   //足場からプレイヤーまでの距離
    public LayerMask whatIsGround;              //地面、足場レイヤー

    int levelReached;

    public int levelToUnlock = 3;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        box = GetComponent<BoxCollider2D>();

        // Needs a scene object named SceneFader.
        sceneFader = GameObject.Find("SceneFader").GetComponent<SceneFader>();

        //タイマー初期化
        count = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        //接地レイヤーとの接触を判定
        IsGround = Physics2D.OverlapCircle(groundCheck.position, checkRadius, whatIsGround);

        // 何かに接触していなければ　かつ　2秒たっていたら
        if (!IsGround && count >= down)
        {
            //反転　移動値
            rb.velocity = new Vector2(0, -gra);

        }

        // 何かに接触していたら
        else if (IsGround)
        {
            //移動しない
            rb.velocity = Vector2.zero;
        }

        // Between zero and down seconds in the air the velocity is left to physics.
        count += Time.deltaTime;

        // getKey makes this run once; with down 2 it fires about two seconds after the scene
        // starts. The score is added before NextStage zeroes Score.scoreR.
        if (count >= down && getKey == false)
        {

            GManager.instance.score += Score.scoreR;

            NextStage();


        }
    }

    void NextStage()
    {
        // clearNo indexes GManager.stageClear, and startPoint goes back to true, the flag
        // CheckPoint sets false.
        GManager.instance.stageClear[clearNo] = true;
        GManager.instance.startPoint = true;
        getKey = true;

        //StageSelectのレベルアンロック
        // The unlock only grows, as LevelReached below does.
        if (PlayerPrefs.GetInt("StageCount") < levelToUnlock)
        {
            PlayerPrefs.SetInt("StageCount", levelToUnlock);
        }

        levelReached = PlayerPrefs.GetInt("LevelReached");

        Score.scoreR = 0;

        // With LevelReached 1 and levelToUnlock 3, both the saved value and GManager.stageCount
        // become 3; replaying an earlier stage with a lower levelToUnlock leaves them.
        if (levelReached < levelToUnlock)
        {
            PlayerPrefs.SetInt("LevelReached", levelToUnlock);
            GManager.instance.stageCount = levelToUnlock;
        }

        // Here only the scene named Stage03 Boss takes the slower boss fade.
        if (SceneManager.GetActiveScene().name != "Stage03 Boss")
        {
            sceneFader.FadeTo(goHome);
        }
        else
        {
            sceneFader.FadeToBoss(goHome);
        }
    }
}
