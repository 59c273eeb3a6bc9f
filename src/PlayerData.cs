/*
 * Serializable snapshot of a Player's level and health; position is left unset by the constructor.
 */
using UnityEngine;

[System.Serializable]
public class PlayerData
{
    public int level;
    public int health;

    public float[] position;

    public PlayerData (Player player)
    {
        level = player.level;
        health = player.health;

        
    }
}
