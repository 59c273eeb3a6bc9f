/*
 * Shows GManager's score plus the static scoreR on a TextMeshPro and rewrites the text only when
 * that sum changes. Start resets scoreR to 0, and it removes itself when no GManager exists.
 */
using UnityEngine;
using TMPro;

public class Score : MonoBehaviour
{
    TextMeshPro scoreText;
    int oldScore;

    public static int scoreR = 0;

    void Start()
    {
        scoreR = 0;
        scoreText = GetComponent<TextMeshPro>();
        if (GManager.instance != null)
        {
            scoreText.text = (GManager.instance.score + scoreR).ToString();
        }
        else
        {
            Destroy(this);
        }

    }

    void Update()
    {
        if(oldScore != (GManager.instance.score + scoreR))
        {
            scoreText.text = (GManager.instance.score + scoreR).ToString();
            oldScore = GManager.instance.score + scoreR;
        }
    }

    

}
