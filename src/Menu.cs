/*
 * Runs the title menu: arrow keys or W/S move countY between 0 and 2, and confirming starts a new
 * game, opens stage select or quits. Debug keys set GManager.LP or wipe saved progress.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public SceneFader sceneFader;

    private int levelReached;

    //カーソルの動かす用
    public int countX;

    //カーソル移動用
    public int countY;

    //SEなっとく
    public AudioClip selectSE;
    public AudioClip decisionSE;

    public int posSet;

    // Start is called before the first frame update
    void Start()
    {
        // No default is passed, so a missing LevelReached reads 0 and the cursor starts on the
        // new-game entry; any saved progress starts it on stage select.
        levelReached = PlayerPrefs.GetInt("LevelReached");
        
        if(levelReached <= 0)
        {
            countY = 0;
        }
        else
            countY = 1;

        PlayerPrefs.SetInt("SCORE", 0);
        
    }

    // Update is called once per frame
    void Update()
    {
        // timeScale is global and outlives scene loads, so it is forced back to 1 here in case a
        // paused scene left it at 0.
        Time.timeScale = 1;

        if (Input.GetKeyDown("5")) GManager.instance.LP = 1;
        if (Input.GetKeyDown("6")) GManager.instance.LP = 4;
        if (Input.GetKeyDown("7")) GManager.instance.LP = 10;
        // Both keys must be held together; the reset also returns GManager's stage cursor to 0.
        if (Input.GetKey(KeyCode.Delete) && Input.GetKey("d"))
        {
            PlayerPrefs.SetInt("LevelReached", 0);
            PlayerPrefs.SetInt("HIGHSCORE", 0);

            GManager.instance.stageCount = 0;
        }

        //デバッグ用
        print(countY);

        if (countY > 0)
        {
            if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown("w"))
            {
                GManager.instance.PlaySE(selectSE);
                countY--;
            }
        }

        if (countY < 2)
        {
            if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown("s"))
            {
                GManager.instance.PlaySE(selectSE);
                countY++;
            }
        }

        // Z acts on press, but Space and Return act on release.
        if (Input.GetKeyDown("z") || Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.Return))
        {
            GManager.instance.PlaySE(decisionSE);
            switch(countY)
            {
                case 0:
                    sceneFader.FadeTo("Stage00");
                    break;

                case 1:
                    sceneFader.FadeTo("StageSelect");
                    break;

                case 2:

                    Application.Quit();
                    break;

            }
        }
    }
    public void NewtGame()
    {
        SceneManager.LoadScene("Stage00");
    }

    public void Continue()
    {
        SceneManager.LoadScene("StageSelect");
    }

    public void Quit()
    {
        Application.Quit();
    }
}
