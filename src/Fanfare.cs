using UnityEngine;

public class Fanfare : MonoBehaviour
{

    public float speed = 1f;
    public AudioSource audioSource;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Volume drops by 1 per speed seconds; at speed 2, full volume reaches 0 in 2 seconds.
        float voldiv = Time.deltaTime / speed;
        if (audioSource.volume > 0f) { audioSource.volume -= voldiv; }
    }

    void BGMfadeout()
    {

    }
}
