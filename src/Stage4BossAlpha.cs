/*
 * Pulses a sprite's transparency, moving alpha between downlimit and uplimit at speed per second
 * and reversing at each limit, while r, g and b stay fixed.
 */
using UnityEngine;

public class Stage4BossAlpha : MonoBehaviour
{
    public float speed;
    public float alpha;
    public SpriteRenderer sr;
    public bool updown;

    public float r, g, b, uplimit, downlimit;
    void Start()
    {
        
    }

    void Update()
    {
        // The colour is applied before this frame's change, so the sprite always shows the
        // previous frame's alpha.
        sr.color = new Color(r, g, b, alpha);

        // Clamping first means an overshoot such as 1.02 with uplimit 1 becomes 1, and the flip
        // below then turns it back down.
        if (alpha > uplimit)
        {
            alpha = uplimit;
        }
        else if (alpha < downlimit)
        {
            alpha = downlimit;
        }

        if (updown && alpha >= uplimit)
        {
            updown = false;
        }
        else if (!updown && alpha <= downlimit)
        {
            updown = true;
        }

        if (updown)
        {
            alpha = alpha + speed * Time.deltaTime;
        }
        else
        {
            alpha = alpha - speed * Time.deltaTime;
        }


    }
}
