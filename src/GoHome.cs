/*
 * When an object tagged "Player" or "Muteki" enters this trigger, it adds the running Score.scoreR
 * to GManager's score and raises the saved "LevelReached" to levelToUnlock if that is lower. It
 * then fades to the goHome scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoHome : MonoBehaviour
{
    public string goHome = "StageSelect";

    public int levelToUnlock = 2;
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
        if (collision.CompareTag("Player") || collision.CompareTag("Muteki"))
        {
            GManager.instance.score += Score.scoreR;
            ChangeScene();
        }
    }

    private void ChangeScene()
    {
        // Cleared only after OnTriggerEnter2D has added it to the total, so it is counted once.
        Score.scoreR = 0;
        GManager.instance.startPoint = true;
        levelReached = PlayerPrefs.GetInt("LevelReached");
        if (levelReached < levelToUnlock)
        {
            PlayerPrefs.SetInt("LevelReached", levelToUnlock);
            GManager.instance.stageCount = levelToUnlock;
        }
        sceneFader.FadeTo(goHome);
    }
}
