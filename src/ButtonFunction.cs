using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonFunction : MonoBehaviour
{
    /// <summary>
    /// Loads a scene by name, intended for UI button events.
    /// </summary>
    public void StringArgFunction(string s)
    {
        SceneManager.LoadScene(s);
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
