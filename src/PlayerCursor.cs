/*
 * Stage-select cursor: left and right change GManager.stageCount within 0 to levelReached, the
 * cursor's x follows at five units per stage, and confirming fades into the scene for that index.
 * Function keys set the life count GManager.LP and the saved HUJIMI flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerCursor : MonoBehaviour
{
    public List<GameObject> stageIcon = new List<GameObject>();
    
    public int startPoint;

    public int levelReached;

    //カーソルの動かす用
    public int countX;

    public int posSet;

    public SceneFader sceneFader;

    //SEなっとく
    public AudioClip selectSE;
    public AudioClip decisionSE;

    private void Awake()
    {
        // Unlike the title menu, the default is startPoint, and icons 0 through levelReached
        // inclusive are shown, so stageIcon needs at least levelReached plus one entries.
        levelReached = PlayerPrefs.GetInt("LevelReached", startPoint);

        for (int i = 0; i <= levelReached; i++)
        {
            stageIcon[i].SetActive(true);
        }
    }

    void Start()
    {
        
        GManager.instance.score = 0;
        GManager.instance.startPoint = true;
    }

    // Update is called once per frame
    void Update()
    {
        Time.timeScale = 1;

        // Uses posSet from the previous frame, so the cursor moves one frame after stageCount
        // changes; stage 2 gives an x of 10.
        transform.position = new Vector3(posSet, transform.position.y, 0);

        countX = GManager.instance.stageCount;

        posSet = countX * 5;

        //チート
        if (Input.GetKeyDown(KeyCode.F5))
        {
            GManager.instance.LP = 1;
            Restart.hujimi = 0;
            PlayerPrefs.SetInt("HUJIMI", Restart.hujimi);
        }   
        if (Input.GetKeyDown(KeyCode.F6))
        {
            GManager.instance.LP = 4;
            Restart.hujimi = 0;
            PlayerPrefs.SetInt("HUJIMI", Restart.hujimi);
        }
        if (Input.GetKeyDown(KeyCode.F7))
        {
            GManager.instance.LP = 10;
            Restart.hujimi = 0;
            PlayerPrefs.SetInt("HUJIMI", Restart.hujimi);
        }   
        if (Input.GetKeyDown(KeyCode.F8))
        {
            Restart.hujimi = 1;
            PlayerPrefs.SetInt("HUJIMI", Restart.hujimi);
        }

        // F5 to F7 clear the flag before this check, so their LP values take effect; after F8, LP
        // is forced to 0 every frame.
        if (Restart.hujimi >= 1) GManager.instance.LP = 0;

        //左
        if (countX > 0)
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown("a"))
            {
                GManager.instance.PlaySE(selectSE);
                // The change goes to GManager.stageCount and reaches countX on the next frame.
                GManager.instance.stageCount--;
            }
        }

        //右
        if (countX < levelReached)
        {
            if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown("d"))
            {
                GManager.instance.PlaySE(selectSE);
                GManager.instance.stageCount++;
            }
        }

        // Backing out fades to the title without playing a sound.
        if (Input.GetKeyDown("x") || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Q) || Input.GetKeyDown(KeyCode.Backspace))
        {
            sceneFader.FadeTo("Title");
        }

        // Only indices 0 to 3 map to scenes; any higher countX plays the sound but loads nothing.
        if (Input.GetKeyDown("z") || Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.Return))
        {
            GManager.instance.PlaySE(decisionSE);
            switch (countX)
            {
                case 0:
                    sceneFader.FadeTo("Stage00");
                    break;

                case 1:
                    sceneFader.FadeTo("Stage01 1");
                    break;

                case 2:
                    sceneFader.FadeTo("Stage01 2");
                    break;
                // 新ステージへ移動
                case 3:
                    sceneFader.FadeTo("Stage01 Boss");
                    break;

            }
        }
    }
}
