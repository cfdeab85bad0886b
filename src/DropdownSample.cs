/*
 * On button click, shows both dropdowns' selected indices, or an error when the placeholder
 * dropdown's value is negative; only that dropdown's value is checked.
 */
using UnityEngine;
using TMPro;

public class DropdownSample : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;

    [SerializeField]
    private TMP_Dropdown dropdownWithoutPlaceholder;

    [SerializeField]
    private TMP_Dropdown dropdownWithPlaceholder;

    public void OnButtonClick()
    {
        if (dropdownWithPlaceholder.value > -1)
            text.text = "Selected values:\n" + dropdownWithoutPlaceholder.value.ToString() + " - " + dropdownWithPlaceholder.value.ToString();
        else
            text.text = "Error: Please make a selection";
    }
}
