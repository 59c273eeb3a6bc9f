using UnityEngine;

public class Enemy9Hane : MonoBehaviour
{
    public Animator anim;

    public bool kousoku;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The flag is copied to the animator every frame, so MusiHane and KousokuKaijo only need
        // to set it.
        if (kousoku)
        {
            anim.SetBool("kousoku",true);
        }
        else
        {
            anim.SetBool("kousoku", false);
        }
    }

    public void MusiHane()
    {
        kousoku = true;
    }

    public void KousokuKaijo()
    {
        kousoku = false;
    }

}
