/*
 * Once the object referenced by kabe has been destroyed, awards addScore to GManager's score and
 * then destroys this object.
 */
using UnityEngine;

public class Kabe : MonoBehaviour
{
    public GameObject kabe;
    public bool unLock;
    public int addScore;

    void Start()
    {
        
    }

    void Update()
    {
        
        if (kabe == null)
        {
            GManager.instance.score += addScore;
            Destroy(gameObject);
            unLock = true;
        }
    }
}
