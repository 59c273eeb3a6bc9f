/*
 * Life pickup that adds score and one player health, then records itself in GManager.lifeUp so it
 * stays gone on later loads.
 */
using UnityEngine;

public class LifeUp : MonoBehaviour
{
    public AudioClip CoinSE;

    public int addScore = 20;

    public int life;

    // Start is called before the first frame update
    void Start()
    {
        // life indexes GManager.lifeUp; a pickup already collected removes itself at scene start.
        if(GManager.instance.lifeUp[life])Destroy(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.CompareTag("Player") || collision.CompareTag("Muteki"))
        {
            GManager.instance.PlaySE(CoinSE);
            Score.scoreR += addScore;
            PlayerHealth.health++;
            GManager.instance.lifeUp[life] = true;
            Destroy(this.gameObject);
        }
    }

    void OnCollisionStay2D(Collision2D collision)
    {

        // Touching through either a trigger or a solid collision grants the same reward, and the
        // object is destroyed after either.
        if (collision.gameObject.tag == ("Player") || collision.gameObject.tag == ("Muteki"))
        {
            GManager.instance.PlaySE(CoinSE);
            Score.scoreR += addScore;
            PlayerHealth.health++;
            GManager.instance.lifeUp[life] = true;

            Destroy(this.gameObject);
        }
    }
}
