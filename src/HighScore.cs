/*
 * Shows GManager's score beside the saved "HIGHSCORE" value, and hides both best-score labels when
 * no positive high score is stored.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HighScore : MonoBehaviour
{
    public TextMeshPro scoreText;
    public TextMeshPro highscoreText;
    public int score;
    public int highscore;
    public GameObject newRecord;
    
    public TextMeshPro bestscore1;
    public TextMeshPro bestscore2;

    // Start is called before the first frame update
    void Start()
    {
        score = GManager.instance.score;
        highscore = PlayerPrefs.GetInt("HIGHSCORE");
        if(highscore <= 0)
        {
            bestscore1.enabled = false;
            bestscore2.enabled = false;
        }
        
        scoreText.text = score.ToString();
        highscoreText.text = highscore.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        // Compares against the value read in Start, so once it is beaten the new score is written
        // every frame and the record marker stays on.
        if(score > highscore)
        {
            newRecord.SetActive(true);
            PlayerPrefs.SetInt("HIGHSCORE", score);
        }

    }
}
