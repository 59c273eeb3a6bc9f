/*
 * On scene start, moves the player to GManager's LastCheckPoints unless startPoint is set, and
 * reloads the active scene by build index as soon as pc reports playerDead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerPos : MonoBehaviour
{
    public PlayerCtrl pc;
    void Start()
    {
        if (!GManager.instance.startPoint)
        {
            transform.position = GManager.instance.LastCheckPoints;

        }
    }

    // Update is called once per frame
    void Update()
    {
        if (pc.playerDead)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}
