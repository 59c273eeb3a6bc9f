/*
 * Destroys its object on the first frame its ParticleSystem reports that it has stopped.
 */
using UnityEngine;

public class EffectDestroy : MonoBehaviour
{
    ParticleSystem par;

    void Start()
    {
        par = GetComponent<ParticleSystem>();
    }

    void Update()
    {
        if (par.isStopped)
        {
            Destroy(gameObject);
        }
    }
}
