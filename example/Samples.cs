/*
 * Builds the two TextMeshPro sample scenes as their scene files would hold them, and plays the
 * phone scene's input field: its text, its caret and the validator it hands each typed character.
 */
using TMPro;
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.Serialization;
using UnityEngine.UI;

public static class Samples
{
    private static int _caret;
    private static TMP_InputValidator _validator;

    /// <summary>The phone scene's input field text, or null before that scene is built.</summary>
    public static TextMeshProUGUI Field { get; private set; }

    /// <summary>The caret of the phone scene's input field.</summary>
    public static int Caret => _caret;

    /// <summary>Clears the scene and builds a text, a dropdown without placeholder, one with it, and a button.</summary>
    public static void BuildDropdown()
    {
        var canvas = Canvas();
        var text = Arena.Element<TextMeshProUGUI>("Text", canvas);
        var withoutPlaceholder = Arena.Element<TMP_Dropdown>("DropdownWithoutPlaceholder", canvas);
        var withPlaceholder = Arena.Element<TMP_Dropdown>("DropdownWithPlaceholder", canvas);
        withPlaceholder.value = -1;
        var sample = canvas.AddComponent<DropdownSample>().Set("text", text)
            .Set("dropdownWithoutPlaceholder", withoutPlaceholder).Set("dropdownWithPlaceholder", withPlaceholder);
        Arena.Element<Button>("Button", canvas).onClick.AddListener(sample.OnButtonClick);
        canvas.SetActive(true);
    }

    /// <summary>Clears the scene and builds an empty phone number field.</summary>
    public static void BuildPhone()
    {
        var canvas = Canvas();
        Field = Arena.Element<TextMeshProUGUI>("PhoneField", canvas);
        _caret = 0;
        _validator = ScriptableObject.CreateInstance<TMP_PhoneNumberValidator>();
        canvas.SetActive(true);
    }

    /// <summary>Hands each character, in order, to the validator with the field's text and caret.</summary>
    public static void Type(string input)
    {
        foreach (var ch in input)
        {
            var text = Field.text;
            _validator.Validate(ref text, ref _caret, ch);
            Field.text = text;
        }
    }

    private static GameObject Canvas()
    {
        Loop.Clear();
        var canvas = new GameObject("Canvas");
        canvas.SetActive(false);
        canvas.AddComponent<RectTransform>();
        return canvas;
    }
}
