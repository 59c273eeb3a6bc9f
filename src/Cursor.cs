using UnityEngine;

public class Cursor : MonoBehaviour
{
    public Menu menu;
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
        // Places the cursor vertically. For example, countY 2, cursor -1.5 and pos 3 give y = 0.
        posSet = menu.countY * cursor + pos;
        transform.position = new Vector3(transform.position.x, posSet, 0);
    }
}
