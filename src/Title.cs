using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Title : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // Sets startPoint, which a checkpoint clears when touched.
        GManager.instance.startPoint = true;
    }

    public void StartGame()
    {
        SceneManager.LoadScene("Stage01");
    }

    public void Onclick()
    {
        SceneManager.LoadScene("Stage01");
    }

    // Update is called once per frame
    void Update()
    {
        // Loads on key press, while the main menu confirms Space and Return on release.
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
        {
            SceneManager.LoadScene("Stage01");
        }
    }
}
