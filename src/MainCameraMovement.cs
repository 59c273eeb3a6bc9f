/*
 * Keeps the camera's x locked to characterPosition every frame, leaving y and z unchanged.
 */
using UnityEngine;

public class MainCameraMovement : MonoBehaviour
{
    [SerializeField]
    private Transform characterPosition;

    void Start()
    {
        
    }

    void Update()
    {
        transform.position = new Vector3(characterPosition.position.x, transform.position.y, transform.position.z);
    }
}
