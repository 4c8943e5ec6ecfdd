/*
 * Stands in for TextMeshPro, headless: a text, a dropdown's value and the validator base that an
 * input field calls.
 */
using UnityEngine;

namespace TMPro
{
    /** A UI text. */
    [RequireComponent(typeof(RectTransform))]
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    /** A dropdown; -1 is no selection, where it shows its placeholder. */
    [RequireComponent(typeof(RectTransform))]
    public class TMP_Dropdown : MonoBehaviour
    {
        public int value { get; set; }
    }

    /** Checks each character typed into an input field, and may change the field's text and caret. */
    public abstract class TMP_InputValidator : ScriptableObject
    {
        /// <summary>The character to take, or 0 to refuse it.</summary>
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
