using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    public AudioClip coinSE;
    public bool check;

    public Animator anim;

    int lifePoint;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Checkpoints are disabled whenever LP is 1.
        if(GManager.instance.LP == 1)this.gameObject.SetActive(false);


    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Activates only once; lifePoint keeps the LP value from that first touch.
        if (!check)
        {
            if (collision.CompareTag("Player") || collision.CompareTag("Muteki"))
            {
                lifePoint = GManager.instance.LP;
                check = true;
                anim.SetBool("check", true);
                GManager.instance.PlaySE(coinSE);
                GManager.instance.LastCheckPoints = transform.position;
                GManager.instance.startPoint = false;
            }
        }

        // Runs on every touch, the activating one included; health is raised by lifePoint only while
        // it is below lifePoint.
        if (collision.CompareTag("Player") || collision.CompareTag("Muteki"))
        {
            if (PlayerHealth.health < lifePoint)
            {
                PlayerHealth.health += lifePoint;
            }
        }
    }
}
