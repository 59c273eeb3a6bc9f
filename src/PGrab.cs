/*
 * The C key grabs a "Player"-tagged object found by a raycast along the facing direction, turns
 * its collider into a trigger and pins it to holdPoint every frame. A second press releases and
 * throws it unless holdPoint overlaps the notgrabbed layers. The stored hit keeps track of the
 * held object between frames.
 */
using UnityEngine;

public class PGrab : MonoBehaviour
{
    public bool grabbed;
    RaycastHit2D hit;
    public Transform holdPoint;
    public float distance = 2f;
    public float throwForce;
    public LayerMask notgrabbed;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("c"))
        {
            if (!grabbed)
            {
                // Stops the raycast from reporting this object's own collider, since the ray
                // starts inside it.
                Physics2D.queriesStartInColliders = false;
                hit = Physics2D.Raycast(transform.position, Vector2.right * 
                    transform.localScale.x, distance);
                if(hit.collider != null && hit.collider.tag == "Player")
                {
                    grabbed = true;
                    hit.collider.gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
                }
            }
            else
            {
                // Release is refused while holdPoint overlaps a notgrabbed collider, so the held
                // object is not dropped into it.
                if(!Physics2D.OverlapPoint(holdPoint.position, notgrabbed))
                {
                    
                    hit.collider.gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
                    grabbed = false;
                    if (hit.collider.gameObject.GetComponent<Rigidbody2D>() != null)
                    {
                        // Throw velocity is (scale.x, 1) times throwForce, e.g. scale.x -1 and
                        // force 5 give (-5, 5), up and toward the facing side.
                        hit.collider.gameObject.GetComponent<Rigidbody2D>().velocity
                            = new Vector2(transform.localScale.x,1)*throwForce;
                    }
                }
            }
        }
        if(grabbed)
        {
            hit.collider.gameObject.transform.position = holdPoint.position;
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawLine(transform.position, transform.position +
            Vector3.right * transform.localScale.x * distance);
    }
}
