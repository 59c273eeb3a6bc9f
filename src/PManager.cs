using UnityEngine;

public class PManager : MonoBehaviour
{
    private string player = "Player";

    [HideInInspector]
    public bool isOn;

    

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //プレイヤーが当たったら呪符がアクティブになる
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // isOn follows the player's overlap; with overlapping colliders an exit from one clears it
        // while another still touches.
        if(collision.tag == player)
        {
            isOn = true;
        }
    }

    //プレイヤーが外れたら呪符が非アクティブになる
    private void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.tag == player)
        {
            isOn = false;
        }
    }
}
