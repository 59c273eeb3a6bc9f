/*
 * Global keyboard shortcuts, checked every frame: r reloads the current scene and F1 to F3 set
 * GManager's gameSpeed to 1, 1.5 or 2, both only while timeScale is above 0. t and y step the
 * saved "VOICE" value, F12 writes a screenshot, and the static voice and hujimi are kept between 0
 * and 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Restart : MonoBehaviour
{
    /// <summary>
    /// Shared statics; Start reloads voice from PlayerPrefs with a default of 1.
    /// </summary>
    public static int voice = 1;
    public static int hujimi = 0;
    void Start()
    {
        voice = PlayerPrefs.GetInt("VOICE", 1);
    }

    void Update()
    {
        print("huujimi "+hujimi);
        // The clamp runs before the keys are read, so pressing t at 1 saves 2 to PlayerPrefs; the
        // variable returns to 1 on the next frame, and a value of 2 read in Start is clamped the
        // same way.
        if(voice > 1)
        {
            voice = 1;
        }
        if(voice < 0)
        {
            voice = 0;
        }

        if(hujimi > 1)
        {
            hujimi = 1;
        }
        if(hujimi < 0)
        {
            hujimi = 0;
        }

        // While paused at timeScale 0, restart and speed keys are ignored, but the voice and
        // screenshot keys still work.
        if (Time.timeScale > 0)
        {
            if (Input.GetKeyDown("r"))
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                
            }

            if (Input.GetKeyDown("f1"))
            {
                GManager.instance.gameSpeed = 1.0f;
            }

            if (Input.GetKeyDown("f2"))
            {
                GManager.instance.gameSpeed = 1.5f;
            }

            if (Input.GetKeyDown("f3"))
            {
                GManager.instance.gameSpeed = 2.0f;
            }
        }

        if (Input.GetKeyDown("t"))
        {
            voice++;
            PlayerPrefs.SetInt("VOICE", voice);
        }
        if (Input.GetKeyDown("y"))
        {
            voice--;
            PlayerPrefs.SetInt("VOICE", voice);
        }

        if (Input.GetKeyDown("f12"))
        {
                CaptureScreenShot("ScreenShot.png");
        }
        
    }

    private void CaptureScreenShot(string filePath)
    {
        // A fixed relative file name, so each F12 press replaces the previous ScreenShot.png.
        ScreenCapture.CaptureScreenshot(filePath);
    }
}
