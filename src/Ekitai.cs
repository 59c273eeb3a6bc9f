/*
 * Turns the Animator's "attack" flag on while the player is closer than kyori units to the ekitai
 * transform and off otherwise, and can drop a ball prefab at a spawn point.
 */
using UnityEngine;

public class Ekitai : MonoBehaviour
{
    public int kyori = 20;
    public Animator anim;
    public Transform player;
    public Transform ekitai;
    public Transform point;
    public GameObject ball;
    void Start()
    {
       
    }

    void Update()
    {
        Vector3 p = player.position;
        // Example: with kyori 20, a player 19.5 units away sets "attack" true, and one 20 units
        // away sets it false.
        float d = Vector3.Distance(ekitai.position, p);
        if (d >= kyori || d <= -kyori)
        {
            anim.SetBool("attack", false);
            return;
        }

        anim.SetBool("attack", true);
    }

    /// <summary>
    /// Each call spawns one ball at point's current position with no rotation.
    /// </summary>
    public void EkitaiRakka()
    {
        Instantiate(ball, point.position, Quaternion.identity);
    }
}
