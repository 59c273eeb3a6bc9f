/*
 * Fades a full-screen image: on start it fades in from opaque, and each FadeTo variant fades out
 * at its own rate and then loads a scene. While the static fadeStop flag is set, Update freezes
 * timeScale; fades use unscaled time so they keep running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneFader : MonoBehaviour
{
    //フェードをInにする遅さ
    public float fadeIn1 = 3f;

    //Outにするやつやけどかぶせる感じ
    public float fadeOut1 = 3f;

    //イベントフェード
    public float fadeOut2 = 2f;

    public float fadeBoss = 1f;

    //クリア後の遅さ
    public float fadeOutBoss1 = 0.3f;

    //フェードのイメージ
    public Image img;

    //かぶせる
    public AnimationCurve curve;

    public float change;
    public float change2;

    public static bool fadeStop = false;

    public float ts;


    // Start is called before the first frame update
    void Start()
    {

        StartCoroutine(FadeIn());

    }

    public void Update()
    {

        // fadeStop is static, so every SceneFader's Update sees it until FadeIn clears it.
        if(fadeStop)
        {
            Time.timeScale = 0.0f;
        }

    }

    public void FadeTo(string scene)
    {
        StartCoroutine(FadeOut(scene));
    }

    //クリア後用
    public void FadeToBoss(string scene)
    {
        StartCoroutine(FadeOutBoss(scene));
    }

    public void FadeToEnd(string scene)
    {
        StartCoroutine(FadeOutEnd(scene));
    }

    public void FadeTo2(int index) { StartCoroutine(FadeOut2(index)); }

    IEnumerator FadeIn()
    {
        float t = 1f;

        fadeStop = false;

        while (t > 0)
        {
            // Alpha goes from 1 to 0 at fadeIn1 per second; the default 3 clears the screen in
            // about a third of a second.
            t -= Time.unscaledDeltaTime * fadeIn1;

            img.color = new Color(change2, change2, change2, t);
            yield return 0;
        }

        // If time is still frozen when the fade ends, GManager.gameSpeed is given stoptime.
        if (Time.timeScale <= 0)
        {
            GManager.instance.gameSpeed = GManager.instance.stoptime;

        }
    }

    IEnumerator FadeOut(string scene)
    {
        // The game speed is saved before the fade and put back just before the load.
        ts = GManager.instance.gameSpeed;
        fadeStop = true;

        float t = 0f;

        while (t < 1)
        {
            t += Time.unscaledDeltaTime * fadeOut1;

            img.color = new Color(change, change, change, t);
            yield return 0;
        }

        GManager.instance.gameSpeed = ts;

        SceneManager.LoadScene(scene);
    }

    IEnumerator FadeOutBoss(string scene)
    {
        ts = GManager.instance.gameSpeed;
        fadeStop = true;

        float tb = 0f;

        while (tb < 1)
        {          
            // The slower rate gives about 3.3 seconds at the default 0.3, in the fadeBoss grey.
            tb += Time.unscaledDeltaTime * fadeOutBoss1;                   
            img.color = new Color(fadeBoss, fadeBoss, fadeBoss, tb);
            yield return 0;
        }

        GManager.instance.gameSpeed = ts;

        SceneManager.LoadScene(scene);
    }

    IEnumerator FadeOut2(int index)
    {
        ts = GManager.instance.gameSpeed;
        fadeStop = true;

        float t = 0f;

        while (t < 1)
        {
            // Fixed rate of 2, about half a second, then loads by build index instead of name.
            t += Time.unscaledDeltaTime * 2f;

            img.color = new Color(change, change, change, t);
            yield return 0;
        }

        GManager.instance.gameSpeed = ts;

        SceneManager.LoadScene(index);
    }

    IEnumerator FadeOutEnd(string scene)
    {
        ts = GManager.instance.gameSpeed;
        fadeStop = true;

        float t = 0f;

        while (t < 1)
        {
            // fadeOut2 sets this rate; its default 2 also takes about half a second.
            t += Time.unscaledDeltaTime * fadeOut2;

            img.color = new Color(change, change, change, t);
            yield return 0;
        }

        GManager.instance.gameSpeed = ts;

        SceneManager.LoadScene(scene);
    }

}
