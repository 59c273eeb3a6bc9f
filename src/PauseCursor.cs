using UnityEngine;

public class PauseCursor : MonoBehaviour
{
    public PauseMenuu menu;

    public float posSet;

    public float cursor;

    public float pos;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Rows are cursor units apart; e.g. countY 2, cursor -1, pos 3 puts y at 1.
        posSet = menu.countY * cursor + pos;

        transform.position = new Vector3(transform.position.x, posSet);       
    }
}
