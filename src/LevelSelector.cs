/*
 * Builds a level-select screen: buttons for levels beyond the saved progress are disabled, and a
 * chosen level is loaded through SceneFader's fade.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class LevelSelector : MonoBehaviour
{
    //SceneFaderの参照
    public SceneFader fader;

    //main to start
    public Button main;

    private int levellock;

    //level
    public Button[] levelButtons;

    void Start()
    {
        main.Select();

        int levelReached = PlayerPrefs.GetInt("LevelReached", 1);

        for(int i = 0; i < levelButtons.Length; i++)
        {
            // LevelReached counts from 1 here; with 2 saved, buttons 0 and 1 stay usable and
            // button 2 onward is disabled.
            if(i + 1 > levelReached)
            {
                levelButtons[i].interactable = false;
                print(i);
            }
            
        }

        print("levelReached" + levelReached);
    }

    //クリックされたらフェイドする処理
    public void Select(string levelName)
    {
        fader.FadeTo(levelName);
    }

    public void OpenLevel(int levelIndex) { fader.FadeTo2(levelIndex); }
}
