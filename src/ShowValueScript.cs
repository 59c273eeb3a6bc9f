using UnityEngine;
using TMPro;

public class ShowValueScript : MonoBehaviour
{
    public TextMeshProUGUI percentageText;

    /// <summary>
    /// Shows a 0 to 1 value as a rounded percentage; 0.456 becomes 46%.
    /// </summary>
    public void textpdate(float value)
    {
        percentageText.text = Mathf.RoundToInt(value * 100) + "%";
    }
}
