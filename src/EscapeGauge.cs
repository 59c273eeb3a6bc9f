using UnityEngine;
using UnityEngine.UI;

public class EscapeGauge : MonoBehaviour
{
    public Slider slider;

    /// <summary>
    /// SetMaxGauge sets the slider's maximum; SetGauge sets its current value.
    /// </summary>
    public void SetMaxGauge(float rcount)
    {
        slider.maxValue = rcount;
    }
    public void SetGauge(float rcount)
    {
        slider.value = rcount;
    }
}
