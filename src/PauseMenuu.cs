/*
 * Pause menu toggled by keys: while its panel is active the static stop flag stays set and
 * timeScale is held at 0, arrow keys move countY from 0 to 3 (read by PauseCursor to place the
 * cursor), and confirming resumes, restarts the scene, or fades to stage select or the title.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.EventSystems;

public class PauseMenuu : MonoBehaviour
{
    public static bool GameIsPaused = false;

    public GameObject pauseMenuUI;

    public SceneFader sceneFader;

    public static bool stop = false;

    //カーソル移動用
    public int countY;

    public int posSet;

    // Start is called before the first frame update
    void Start()
    {
        stop = false;
        pauseMenuUI.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // stop still holds last frame's panel state here, so timeScale drops to 0 on the frame
        // after the panel opens.
        if (stop)
        {
            Time.timeScale = 0;
        }

        if (pauseMenuUI.activeSelf)
        {
            stop = true;
        }
        else stop = false;

        // Opening needs timeScale at 1 or more; in the frame the panel opens timeScale is still 1,
        // so the close block below cannot fire at once.
        if (Time.timeScale >= 1 && !pauseMenuUI.activeSelf)
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Q))
            {
                PauseMenu();

            }
        }

        // Closing is allowed only once the freeze has taken effect.
        if (Time.timeScale <= 0 && pauseMenuUI.activeSelf)
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Q) || Input.GetKeyDown(KeyCode.Backspace))
            {
                PauseMenu();

            }
        }

        if (Time.timeScale <= 0 && pauseMenuUI.activeSelf)
        {
            if (countY > 0)
            {
                if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown("w"))
                {
                    GManager.instance.PlaySE(GManager.instance.selectSE);
                    countY--;
                }
            }

            if (countY < 3)
            {
                if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown("s"))
                {
                    GManager.instance.PlaySE(GManager.instance.selectSE);
                    countY++;
                }
            }

            // Backspace also closes the panel in the block above first, leaving activeSelf false,
            // so this block is skipped in that frame.
            if (Input.GetKeyDown("z") || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Backspace))
            {
                GManager.instance.PlaySE(GManager.instance.decisionSE);
                switch (countY)
                {
                    case 0:
                        pauseMenuUI.SetActive(false);
                        // Resuming hands GManager.gameSpeed the stoptime value, as closing through
                        // PauseMenu does.
                        GManager.instance.gameSpeed = GManager.instance.stoptime;

                        break;

                    case 1:
                        sceneFader.FadeTo(SceneManager.GetActiveScene().name);
                        break;

                    case 2:

                        sceneFader.FadeTo("StageSelect");
                        break;

                    case 3:

                        sceneFader.FadeTo("Title");
                        break;

                }
            }
        }

    }
    public void PauseMenu()
    {
        // Toggles the panel; on opening the EventSystem selection is cleared so no UI button keeps
        // focus.
        pauseMenuUI.SetActive(!pauseMenuUI.activeSelf);

        if (pauseMenuUI.activeSelf)
        {
            EventSystem.current.SetSelectedGameObject(null);
        }
        else GManager.instance.gameSpeed = GManager.instance.stoptime;
    }

    public void Retry()
    {
        sceneFader.FadeTo(SceneManager.GetActiveScene().name);
    }

    public void StageSelect()
    {
        sceneFader.FadeTo("StageSelect");
    }

    public void Title()
    {
        sceneFader.FadeTo("Title");
    }
}
