/*
 * Resets the shared boss health to startHealth and clears bossLife when the object starts.
 */
using UnityEngine;

public class BossHealthStart : MonoBehaviour
{
    public int startHealth = 30;

    public static bool bossLife;
    void Start()
    {
        bossLife = false;

        BossHealth.health = startHealth;
    }

    void Update()
    {
        
    }
}
