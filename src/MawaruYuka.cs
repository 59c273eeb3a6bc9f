/*
 * Moves a platform around rotationCenter on a circle of rotationRadius at angularSpeed radians per
 * second, following the centre if it moves. Once BossHealth.health is zero or less while
 * BossHealthStart.bossLife is set, its collider and sprite are switched off.
 */
using UnityEngine;

public class MawaruYuka : MonoBehaviour
{
    [SerializeField]
    private Transform rotationCenter;
    [SerializeField]
    private float rotationRadius = 2f;
    [SerializeField]
    private float angularSpeed = 2f;
    float posX, posY, angle = 0f;
    BoxCollider2D bc;
    SpriteRenderer sr;
    void Start()
    {
        bc = gameObject.GetComponent<BoxCollider2D>();
        sr = gameObject.GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        if(BossHealth.health <= 0 && BossHealthStart.bossLife)
        {
            bc.enabled = false;
            sr.enabled = false;
        }
        // An angle of 0 places the platform right of the centre; for example, radius 2 at angle
        // π/2 gives (cx, cy + 2).
        posX = rotationCenter.position.x + Mathf.Cos(angle) * rotationRadius;
        posY = rotationCenter.position.y + Mathf.Sin(angle) * rotationRadius;
        transform.position = new Vector2(posX, posY);
        angle = angle + Time.deltaTime * angularSpeed;

        // The angle is in radians; it wraps at a full turn, 2π, keeping the platform on its path.
        if (angle >= 2f * Mathf.PI)
        {
            angle -= 2f * Mathf.PI;
        }

    }
}
