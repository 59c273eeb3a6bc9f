/*
 * Moves a sprite with the camera by a fraction of the camera's motion to make a parallax layer.
 * Start caches the starting position and sprite size. Update then rebuilds the position every
 * frame from those values.
 */
using UnityEngine;

public class BackGroundParallax : MonoBehaviour
{
    public GameObject cam1;

    public float parallaxEffect;
    public float parallaxEffect2;

    private float length;
    private float startPosition;

    private float length2;

    private float startPosition2;

    void Start()
    {
        startPosition = transform.position.x;
        startPosition2 = transform.position.y;
        length = GetComponent<SpriteRenderer>().bounds.size.x;

        length2 = GetComponent<SpriteRenderer>().bounds.size.y;
    }

    void Update()
    {
        // temp is how far the camera has moved relative to this layer. For example, with
        // parallaxEffect 0.3 and camera x 20, temp is 14.
        float temp = (cam1.transform.position.x * (1 - parallaxEffect));

        float dist = (cam1.transform.position.x * parallaxEffect);

        float dist2 = (cam1.transform.position.y * parallaxEffect2);

        transform.position = new Vector3(startPosition + dist, startPosition2 + dist2, transform.position.z);

        // When temp passes one sprite width beyond the anchor, the anchor steps a full width so
        // the layer reappears ahead of the camera.
        if (temp > startPosition + length)
        {
            startPosition += length;
        }

        else if (temp < startPosition - length)
        {
            startPosition -= length;
        }
    }
}
