/*
 * Eases the camera's x toward the room given to MoveToNewRoom, using speed as the SmoothDamp
 * smoothing time. y and z stay as they are.
 */
using UnityEngine;

public class CameraCtrl : MonoBehaviour
{
    public float speed;
    private float currentPosX;
    /// <summary>
    /// velocity holds SmoothDamp's running state and has to persist between frames.
    /// </summary>
    private Vector3 velocity = Vector3.zero;

    void Start()
    {
        
    }

    void Update()
    {
        transform.position = Vector3.SmoothDamp(transform.position, new Vector3(currentPosX, transform.position.y, transform.position.z), ref velocity, speed);
    }

    public void MoveToNewRoom(Transform nextRoom)
    {
        currentPosX = nextRoom.position.x;

    }
}
