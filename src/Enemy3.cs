using UnityEngine;

/// <summary>
/// Holds the sprite, body and death sound; it has no per-frame behaviour.
/// </summary>
public class Enemy3 : MonoBehaviour
{
    private SpriteRenderer sr;
    private Rigidbody2D rb;
    public AudioClip downSE;

    // Use this for initialization
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
    }

}
