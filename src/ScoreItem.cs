/*
 * A pickup: when a Player- or Muteki-tagged collider enters its trigger, it adds addScore to
 * Score.scoreR, plays getCoinSE and destroys itself, so an invincible player also collects it.
 */
using UnityEngine;

public class ScoreItem : MonoBehaviour
{
    public int addScore;
    public AudioClip getCoinSE;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Player") || collision.CompareTag("Muteki"))
        {
            Score.scoreR += addScore;
            GManager.instance.PlaySE(getCoinSE);
            Destroy(gameObject);
        }
    }

}
