/*
 * Serializable holder of two public ints, lp and stage; Unity's serializer skips the private
 * field.
 */
using UnityEngine;

[System.Serializable]
public class PlayerSave
{
    public int lp;
    public int stage;
    private PlayerSave player;
}
