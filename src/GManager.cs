/*
 * Holds game-wide state, sound clips and playback helpers in a single instance kept across scene
 * loads. Start copies the configured life and score values into PlayerPrefs. Update applies
 * gameSpeed to Time.timeScale unless a fade or pause is active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GManager : MonoBehaviour
{
    public static GManager instance;

    public int score;
    public int scorePoint;
    public int highscore;
    public int stageNum;

    public int continueNum;

    public Vector2 LastCheckPoints;
    public bool startPoint;

    public int LP = 4; // HP

    public int lifePoint;

    public bool[] lifeUp = new bool[4];

    public int Gscale;

    public float gameSpeed = 1;

    public int stageCount;

    public float stoptime;

    public bool doubleJump;
    public bool slash;
    public bool dush;
    public bool taiku;

    public bool[] stageClear = new bool[4];

    private AudioSource audioSource;

    public AudioClip kousoku1SE;
    public AudioClip kousoku2SE;
    public AudioClip yarare1SE;
    public AudioClip yarare2SE;
    public AudioClip yarare3SE;
    public AudioClip yarare4SE;
    public AudioClip yarare5SE;
    public AudioClip yarare6SE;
    public AudioClip yarare10SE;
    public AudioClip yarare12SE;
    public AudioClip suraimu1SE;
    public AudioClip sekika1SE;
    public AudioClip magic1SE;
    public AudioClip selectSE;
    public AudioClip decisionSE;
    void Awake()
    {
        // The first instance survives scene loads; any later copy, such as one in a reloaded
        // scene, destroys itself, so instance keeps pointing at the first.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        audioSource = GetComponent<AudioSource>();

        lifePoint = PlayerPrefs.GetInt("LP");
        // lifePoint ends as LP whatever was stored, and that value is saved; likewise scorePoint
        // ends as score, while highscore is read and written back unchanged.
        lifePoint = LP;
        PlayerPrefs.SetInt("LP", lifePoint); //セーブ

        scorePoint = PlayerPrefs.GetInt("SCORE");
        highscore = PlayerPrefs.GetInt("HIGHSCORE");
        scorePoint = score;
        PlayerPrefs.SetInt("SCORE", scorePoint); //セーブ
        PlayerPrefs.SetInt("HIGHSCORE", highscore);
    }

    void Update()
    {
        print("Time.timeScale " + Time.timeScale);

        if (!SceneFader.fadeStop && !PauseMenuu.stop)
        {
            Time.timeScale = gameSpeed;
        }

        print("stoptime" + stoptime);
        print("gamespeed"+ gameSpeed);

        // stoptime follows gameSpeed only while gameSpeed is at least 1 and the scene is not
        // Title, StageSelect or Ending; at a gameSpeed of 0.5 it keeps its last value.
        if (gameSpeed >= 1)
        {
            if (SceneManager.GetActiveScene().name != "Title")
            {
                if (SceneManager.GetActiveScene().name != "StageSelect")
                {
                    if(SceneManager.GetActiveScene().name != "Ending")
                    { 
                        stoptime = gameSpeed;
                    }
                }
            }
        }
    }

    //SE再生
    public void PlaySE(AudioClip clip)
    {
        // audioSource is null before Start runs or when the object has no AudioSource, and the
        // call is then skipped.
        if(audioSource != null)
        { 
            audioSource.PlayOneShot(clip);
        }
    }

    //ランダムでSE再生
    public void RandomYarareSE(params AudioClip[] clips)
    {
        // 引数に指定したクリップからランダムに再生
        int ran = Random.Range(0, clips.Length);
        audioSource.PlayOneShot(clips[ran]);
    }

}
