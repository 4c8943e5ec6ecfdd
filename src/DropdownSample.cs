/*
 * Writes the selected indices of both dropdowns to a text label when a button is clicked.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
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
        // Only the placeholder dropdown is checked, and a value of -1 there shows the error
        // message.
        text.text = dropdownWithPlaceholder.value > -1 ?

            "Selected values:\n"

            + dropdownWithoutPlaceholder.value.ToString()
            + " - "
            + dropdownWithPlaceholder.value.ToString()

            : "Error: Please make a selection";
    }

}
