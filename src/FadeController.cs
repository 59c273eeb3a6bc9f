using UnityEngine;
using UnityEngine.UI;

public class FadeController : MonoBehaviour

{
    public float red, green, blue, alfa;

    public float fadeSpeed = 1f;

    public bool isFadeOut;
    public bool isFadeIn;//this is to know when to fadeout or in

    private Image fadeImage;
    
    // Start is called before the first frame update
    void Start()
    {
        // Needs an Image on the same object; its starting colour seeds the channels.
        fadeImage = GetComponent<Image>();

        red = fadeImage.color.r;
        green = fadeImage.color.g;
        blue = fadeImage.color.b;
        alfa = fadeImage.color.a;
    }

    // Update is called once per frame
    void Update()
    {
        // Steps use scaled deltaTime, so fades halt while timeScale is 0.
        if (isFadeIn)
        {
            StartFadeIn();
        }

        if (isFadeOut)
        {
            StartFadeOut();
        }
    }
       
     void StartFadeIn()
    {
        // fadeSpeed is alpha per second; the default 1 takes one second to go from 1 to 0.
        alfa -= fadeSpeed * Time.deltaTime;
        SetAlpha();
        if (alfa <= 0)
        {
            isFadeIn = false;
            fadeImage.enabled = false; //so the alpha does not cover everything after the alpha becomes very low
        }
    }

     void StartFadeOut()
    {
        fadeImage.enabled = true; //imagine you start the game yet there is nothong because there is an image covering the game but with 0.0 alpha therefore you see nothing
        alfa += fadeSpeed * Time.deltaTime;
        SetAlpha();
        if (alfa >= 1)
        {
            isFadeOut = false;
        }

    }

    void SetAlpha()
    {
        fadeImage.color = new Color(red, green, blue, alfa);
    }
}
