/*
 * Formats digits typed into a TextMeshPro input field as a phone number shaped (ddd) ddd-dddd.
 * Each call appends the digit to the end of the text, whatever caret position was passed in. It
 * adds the bracket, space and dash as their places come up and moves the caret past the result.
 */
using UnityEngine;
using TMPro;

namespace TMPro
{
    [System.Serializable]
	public class TMP_PhoneNumberValidator : TMP_InputValidator
	{
	    public override char Validate(ref string text, ref int pos, char ch)
    	{
            Debug.Log("Trying to validate...");
	        // Check for valid standard characters
    		if (ch >= '0' && ch <= '9')
            {
                // The loop walks every index up to the text length, but only the case equal to the
                // length appends, and pos ends with the value set by that last case.
                var length = text.Length;
                for( var caret = 0; caret < length + 1; caret++)
                {
                    switch (caret)
                    {
                        // With empty text, typing 5 gives "(5" with the caret at 2.
                        case 0:
                            if( caret == length )
                                text = "(" + ch;
                            pos = 2;
                            continue;
                        case 1:
                            if (caret == length)
                                text = text + ch;
                            pos = 2;
                            continue;
                        case 2:
                            if (caret == length)
                                text = text + ch;
                            pos = 3;
                            continue;
                        case 3:
                            // With text "(55" of length 3, typing 5 closes the area code, giving
                            // "(555) " and caret 6.
                            if (caret == length)
                                text = text + ch + ") ";
                            pos = 6;
                            continue;
                        // Cases 4, 5 and 9 only run after part of a separator was deleted, and
                        // they put the missing separator back before the digit.
                        case 4:
                            if (caret == length)
                                text = text + ") " + ch;
                            pos = 7;
                            continue;
                        case 5:
                            if (caret == length)
                                text = text + " " + ch;
                            pos = 7;
                            continue;
                        case 6:
                            if (caret == length)
                                text = text + ch;
                            pos = 7;
                            continue;
                        case 7:
                            if (caret == length)
                                text = text + ch;
                            pos = 8;
                            continue;
                        case 8:
                            // "(555) 55" plus 5 becomes "(555) 555-" of length 10, so case 9 is
                            // skipped during normal typing.
                            if (caret == length)
                                text = text + ch + "-";
                            pos = 10;
                            continue;
                        case 9:
                            if (caret == length)
                                text = text + "-" + ch;
                            pos = 11;
                            continue;
                        case 10:
                            if (caret == length)
                                text = text + ch;
                            pos = 11;
                            continue;
                        case 11:
                            if (caret == length)
                                text = text + ch;
                            pos = 12;
                            continue;
                        case 12:
                            if (caret == length)
                                text = text + ch;
                            pos = 13;
                            continue;
                        case 13:
                            if (caret == length)
                                text = text + ch;
                            pos = 14;
                            continue;
                        // Once the text holds 14 characters it is full, so nothing is appended and
                        // the caret stays at 14 from case 13.
                        default:
                            continue;

                    }
                }
                return ch;
            }

		    // Non-digits return (char)0 and leave the text and caret unchanged.
		    return (char)0;
        }
	}
}
