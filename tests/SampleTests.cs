/*
 * The TextMeshPro samples' jobs through their scenes and the program's commands.
 */
using System;
using TMPro;
using UnityEngine;
using Xunit;

public class SampleTests
{
    /// <summary>
    /// Each line goes to Program.Run in the given order.
    /// </summary>
    private static void Run(params string[] lines) => Array.ForEach(lines, line => Program.Run(line));

    /// <summary>
    /// GameObject.Find returns null for a missing name, so the lookup then throws rather than
    /// returning empty text.
    /// </summary>
    private static string Text(string name) => GameObject.Find(name).GetComponent<TextMeshProUGUI>().text;

    [Fact]
    public void DropdownButtonShowsBothSelectedValues()
    {
        Samples.BuildDropdown();
        Run("frames 1", "select DropdownWithoutPlaceholder 1", "select DropdownWithPlaceholder 2", "button Button");
        // The two chosen values, 1 and 2, are joined with " - " under a header line.
        Assert.Equal("Selected values:\n1 - 2", Text("Text"));
    }

    [Fact]
    public void DropdownButtonShowsTheErrorWhileThePlaceholderIsShown()
    {
        Samples.BuildDropdown();
        // The dropdown with a placeholder is left unselected, so the button reports the error.
        Run("frames 1", "select DropdownWithoutPlaceholder 1", "button Button");
        Assert.Equal("Error: Please make a selection", Text("Text"));
    }

    [Fact]
    public void TenTypedDigitsMakeAFullPhoneNumberThatTakesNoMore()
    {
        Samples.BuildPhone();
        Run("type 5551234567");
        // Ten digits fill the mask, and the caret sits at 14, the formatted text's length.
        Assert.Equal(("(555) 123-4567", 14), (Text("PhoneField"), Samples.Caret));
        // An eleventh digit changes neither the text nor the caret.
        Run("type 8");
        Assert.Equal(("(555) 123-4567", 14), (Text("PhoneField"), Samples.Caret));
    }

    [Fact]
    public void PhoneFieldRefusesALetter()
    {
        Samples.BuildPhone();
        // The letter is dropped, leaving the two digits formatted as "(55" with the caret after
        // them.
        Run("type 55", "type a");
        Assert.Equal(("(55", 3), (Text("PhoneField"), Samples.Caret));
    }
}
