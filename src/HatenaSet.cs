using UnityEngine;

public class HatenaSet : MonoBehaviour
{
    public GameObject boxPrefab;
    public int setX;
    public float posX = 220, posY = 2f;
    public float syokiiti;

    // Start is called before the first frame update
    void Start()
    {
        // Starts at i = 1, so setX - 1 boxes are placed. With syokiiti 0 and posX 220, the first
        // box is at x = 220.
        for (int i = 1; i < setX; i++)
        {


            Instantiate(boxPrefab, new Vector2(syokiiti + i * posX, posY), Quaternion.identity);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
