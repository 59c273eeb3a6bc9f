/*
 * Ability pickup: each true flag in powerup names one GManager ability (index 0 doubleJump, 1
 * taiku, 2 dush, 3 slash) that touching it turns on.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour
{
    public bool[] powerup = new bool[4];

    public float speed;
    public AudioClip powerupSE;

    // Start is called before the first frame update
    void Start()
    {
        // A pickup removes itself at scene start if any ability it grants is already owned.
        if (powerup[0] && GManager.instance.doubleJump) Destroy(this.gameObject);
        if (powerup[1] && GManager.instance.taiku) Destroy(this.gameObject);
        if (powerup[2] && GManager.instance.dush) Destroy(this.gameObject);
        if (powerup[3] && GManager.instance.slash) Destroy(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only the Player tag collects it, unlike LifeUp, which also accepts Muteki.
        if (collision.CompareTag("Player"))
        {
            if (powerup[0]) GManager.instance.doubleJump = true;
            if (powerup[1]) GManager.instance.taiku = true;
            if (powerup[2]) GManager.instance.dush = true;
            if (powerup[3]) GManager.instance.slash = true;

            GManager.instance.PlaySE(powerupSE);

            Destroy(this.gameObject);
        }
    }
}
