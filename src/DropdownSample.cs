/*
 * Writes both dropdowns' selected indices into a text field when the button is pressed.
 */
using UnityEngine;
using TMPro;

public class DropdownSample: MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text = null;
    
    [SerializeField]
    private TMP_Dropdown dropdownWithoutPlaceholder = null;
    
    [SerializeField]
    private TMP_Dropdown dropdownWithPlaceholder = null;
    
    public void OnButtonClick()
    {
        // Only the placeholder dropdown is checked; its value of -1 means nothing is chosen yet.
        text.text = dropdownWithPlaceholder.value > -1 ? "Selected values:\n" + dropdownWithoutPlaceholder.value + " - " + dropdownWithPlaceholder.value : "Error: Please make a selection";
    }
}
