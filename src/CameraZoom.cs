/*
 * Each LateUpdate eases the main camera toward orthographic size 3 and position target[1] while
 * zoomActive is set. Otherwise it eases toward size 5 and target[0], so target needs at least two
 * entries.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour
{
    public bool zoomActive;
    public Vector3[] target;

    public Camera cam;
    public float speed;

    void Start()
    {
        cam = Camera.main;
    }

    void LateUpdate()
    {
        if (zoomActive)
        {
            // The camera moves a fraction speed of the gap each frame. For example, with speed 0.1
            // and size 5, the first zooming frame gives 4.8.
            cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, 3.0f, speed);
            cam.transform.position = Vector3.Lerp(cam.transform.position, target[1], speed);
        }

        else
        {
            cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, 5.0f, speed);
            cam.transform.position = Vector3.Lerp(cam.transform.position, target[0], speed);
        }
    }
}
