using UnityEngine;
using UnityEngine.UI;

public class EscapeGauge : MonoBehaviour
{
    public Slider slider;

    /// <summary>
    /// Both methods set the slider's current value; neither changes slider.maxValue.
    /// </summary>
    public void SetMaxGauge(float rcount)
    {
        slider.value = rcount;
    }
    public void SetGauge(float rcount)
    {
        slider.value = rcount;
    }
}
