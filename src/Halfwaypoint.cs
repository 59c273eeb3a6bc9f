/*
 * Acts as a checkpoint marker: while a Player-tagged collider enters or stays in this trigger,
 * truePoint is shown and falsePoint hidden, and nothing here swaps them back.
 */
using UnityEngine;

public class Halfwaypoint : MonoBehaviour
{
    public GameObject truePoint;
    public GameObject falsePoint;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            truePoint.SetActive(true);
            falsePoint.SetActive(false);
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            truePoint.SetActive(true);
            falsePoint.SetActive(false);
        }
    }
}
