/*
 * When "Player" enters this trigger, it adds addScore to Score.scoreR, moves that into GManager's
 * score and sets GManager's startPoint and LP. It resets Restart.hujimi to 0 in memory and under
 * "HUJIMI" in PlayerPrefs, unlocks levelToUnlock if needed, then fades to the goHome scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoStage : MonoBehaviour
{
    public string goHome = "Stage01 1";

    public int levelToUnlock = 2;
    public int lifePoint;
    public int addScore;
    private int levelReached;

    public SceneFader sceneFader;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Score.scoreR += addScore;
            ChangeScene();
        }
    }

    private void ChangeScene()
    {
        GManager.instance.score += Score.scoreR;
        Score.scoreR = 0;

        GManager.instance.startPoint = true;
        GManager.instance.LP = lifePoint;
        
        levelReached = PlayerPrefs.GetInt("LevelReached");

        Restart.hujimi = 0;
        PlayerPrefs.SetInt("HUJIMI", Restart.hujimi);

        // The saved level only rises: with LevelReached at 3 and levelToUnlock at 2, nothing is
        // written.
        if (levelReached < levelToUnlock)
        {
            PlayerPrefs.SetInt("LevelReached", levelToUnlock);
            GManager.instance.stageCount = levelToUnlock;
        }
        sceneFader.FadeTo(goHome);
    }
}
