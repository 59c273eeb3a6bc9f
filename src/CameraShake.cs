/*
 * Drives the camera Animator: triggers for shake and dash, and a "zoomin" bool. ZoomOut clears
 * that bool and also fires "zoomout".
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public Animator camAnim;

    public void CamShake()
    {
        camAnim.SetTrigger("shake");
    }

    public void CamDush()
    {
        camAnim.SetTrigger("dush");
    }

    public void ZoomIn()
    {
        camAnim.SetBool("zoomin", true);
    }

    public void ZoomOut()
    {
        camAnim.SetBool("zoomin", false);
        camAnim.SetTrigger("zoomout");
    }

    void Start()
    {
        // The camera begins in the zoomed-out state.
        camAnim.SetBool("zoomin", false);
    }

    void Update()
    {
        
    }
}
