/*
 * Moves a platform back and forth between x limits and up and down between y limits at the same
 * time, so the two bounces combine into a zigzag path. Once BossHealth.health is zero or less
 * while BossHealthStart.bossLife is set, its collider and sprite are switched off, but the
 * movement code keeps running.
 */
using UnityEngine;

public class IdouYuka : MonoBehaviour
{
    public float dir;

    public float moveSpeed = 3f;
    /// <summary>
    /// speedXR and speedXL are compared with the x position, so they act as the right and left
    /// world limits; speedYU and speedYD do the same for y.
    /// </summary>
    public float speedXR = 4f;
    public float speedXL = -4f;
    bool moveRight = true;

    public float moveUpSpeed = 3f;
    public float speedYU = 4f;
    public float speedYD = -4f;
    bool moveUp = true;
    BoxCollider2D bc;
    SpriteRenderer sr;

    void Start()
    {
        bc = gameObject.GetComponent<BoxCollider2D>();
        sr = gameObject.GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        print(BossHealthStart.bossLife);
        // Switching off the collider and the renderer leaves the script running.
        if(BossHealth.health <= 0 && BossHealthStart.bossLife)
        {
            bc.enabled = false;
            sr.enabled = false;
        }
        //x

        if (transform.position.x > speedXR)
        {
            // The platform turns only after it has passed a limit, so it can overshoot by one
            // frame's step; at moveSpeed 3 and 60 fps that is 0.05 units.
            moveRight = false;
        }

        if (transform.position.x < speedXL)
        {
            moveRight = true;
        }

        if (moveRight)
        {
            // Scaling by deltaTime makes moveSpeed a speed in units per second, whatever the frame
            // rate.
            transform.position = new Vector2(transform.position.x + moveSpeed * Time.deltaTime, transform.position.y);
        }
        else
        {
            transform.position = new Vector2(transform.position.x - moveSpeed * Time.deltaTime, transform.position.y);
        }

        //Y

        if (transform.position.y > speedYU)
        {
            // The vertical bounce is tracked by its own flag, independent of the horizontal one.
            moveUp = false;
        }

        if (transform.position.y < speedYD)
        {
            moveUp = true;
        }
        if (moveUp)
        {
            transform.position = new Vector2(transform.position.x, transform.position.y + moveUpSpeed * Time.deltaTime);
        }
        else
        {
            transform.position = new Vector2(transform.position.x, transform.position.y - moveUpSpeed * Time.deltaTime);
        }

    }
}
