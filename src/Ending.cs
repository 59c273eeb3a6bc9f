/*
 * Ends a run: on start it marks the next run to begin at the stage start and saves the score as
 * "BestScore" if it beats the stored one, then after down seconds a keyboard key fades to the
 * "Title" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Ending : MonoBehaviour
{
    public float count;
    public float down;
    public SceneFader sceneFader;
    public int newRecord;
    void Start()
    {
        GManager.instance.startPoint = true;
        // A score above the saved best score is saved as the new best.
        newRecord = PlayerPrefs.GetInt("BestScore");
        if (GManager.instance.score > newRecord)
        {
            PlayerPrefs.SetInt("BestScore", GManager.instance.score);
        }
    }

    void Update()
    {
        // Forced back to 1 each frame because count grows by the scaled deltaTime; at a timeScale
        // of 0 it would never reach down.
        Time.timeScale = 1;
        count += Time.deltaTime;
        if (count >= down)
        {
            if (Input.anyKey)
            {
                // Input.anyKey also reports mouse buttons, so presses of any of the three are
                // excluded here.
                if (!Input.GetMouseButton(0) && !Input.GetMouseButton(1) && !Input.GetMouseButton(2))
                {
                    sceneFader.FadeToEnd("Title");
                }              
            }
        }
    }
}
