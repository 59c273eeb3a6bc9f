/*
 * Removes its own object when Syoumetu is called, or when a collider tagged "Player" enters its
 * trigger.
 */
using UnityEngine;

public class Destroy : MonoBehaviour
{
    string player = "Player";
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void Syoumetu()
    {
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == player)
        {
            Destroy(gameObject);
        }
    }
}
