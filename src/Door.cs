/*
 * Trigger that switches the CameraCtrl camera between rooms. A player whose x is left of the door
 * on entry sends the camera to nextRoom; otherwise it goes to previousRoom.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    public Transform previousRoom;
    public Transform nextRoom;
    public CameraCtrl cam;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            if(collision.transform.position.x < transform.position.x)
            {
                cam.MoveToNewRoom(nextRoom);
            }

            else
            {
                cam.MoveToNewRoom(previousRoom);
            }
        }
    }
}
