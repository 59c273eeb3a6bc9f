/*
 * Removes its object once the shared boss health is zero or below.
 */
using UnityEngine;

public class Tutibokori : MonoBehaviour
{
    void Update()
    {
        if(BossHealth.health <= 0)
        {
            Destroy(gameObject);
        }
    }
    public void OnDestroy()
    {
        Destroy(gameObject);
    }
}
