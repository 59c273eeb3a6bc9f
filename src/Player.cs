/*
 * Holds level and health and saves or loads them through SaveSystem.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public int level;
    public int health;
    public void SavePlayer()
    {
        SaveSystem.SavePlayer(this);
    }

    public void LoadPlayer()
    {
        PlayerData data = SaveSystem.LoadPlayer();

        // With no save file the current values are kept.
        if (data == null) return;

        level = data.level;
        health = data.health;

    }
}
