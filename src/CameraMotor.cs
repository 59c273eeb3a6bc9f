/*
 * Follows LookAt with a dead zone while pr.restraint is false. The camera moves only by how far
 * the target lies beyond boundX or boundY from its centre, closing a fraction speed of that gap
 * each LateUpdate. While restrained, it snaps to the player plus a vertical offset pos.
 */
using UnityEngine;

public class CameraMotor : MonoBehaviour
{
    public float boundX = 2f, boundY = 1.5f;

    public float speed = 0.15f;

    public Transform playerTransform;

    public PRestraint pr;

    public float pos;

    public Transform LookAt;

    private Vector3 desiredPosition;

    private void LateUpdate()
    {
        if (!pr.restraint)
        {

            Vector3 delta = Vector3.zero;

            float dx = LookAt.position.x - transform.position.x;

            if (dx > boundX || dx < -boundX)
            {
                if (transform.position.x < LookAt.position.x)
                {

                    // For example, with boundX 2 and the target 5 to the right, delta.x is 3. With
                    // speed 0.15, the camera moves 0.45 this frame.
                    delta.x = dx - boundX;
                }

                else
                {
                    delta.x = dx + boundX;
                }
            }

            float dy = LookAt.position.y - transform.position.y;

            if (dy > boundY || dy < -boundY)
            {
                if (transform.position.y < LookAt.position.y)
                {

                    delta.y = dy - boundY;
                }

                else
                {
                    delta.y = dy + boundY;
                }
            }

            desiredPosition = transform.position + delta;

            transform.position = Vector3.Lerp(transform.position, desiredPosition, speed);
        }

        else if(pr.restraint)
        {
            // Only x and y follow the player here; z keeps the camera's depth.
            transform.position = new Vector3(playerTransform.position.x, playerTransform.position.y + pos, transform.position.z);

        }
    }
}
