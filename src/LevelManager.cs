using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    private int levelLock;
    public Button[] levelButtons;
    void Start()
    {
        // StageClear saves the unlock under "StageCount"; it defaults to 1, so only the first level
        // is open. A saved value larger than the number of buttons would index past the array.
        levelLock = PlayerPrefs.GetInt("StageCount", 1);
        for (int i = 0; i < levelButtons.Length; i++)
        {
            levelButtons[i].interactable = false;
        }
        for (int i = 0; i < levelLock; i++)
        {
            levelButtons[i].interactable = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OpenLevel(int levelindex)
    {
        SceneManager.LoadScene(levelindex);
    }
}
