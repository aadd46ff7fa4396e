/*
 * Parses "x,y,z" text with the invariant culture, so "1.5,-2,0" gives (1.5, -2, 0); the Console
 * lines only log.
 */
using UnityEngine;
using System;

public static class ICC_Helper
{
    public static Vector3 GetVector3FromString(string text)
    {
        char[] delimiterChars = { ',' };
        

        Console.WriteLine("Original text: '{0}'", text);

        string[] words = text.Split(delimiterChars);
        Console.WriteLine("{0} words in text:", words.Length);

        // Any other comma count returns Vector3.zero, and non-numeric parts make float.Parse
        // throw.
        if (words.Length == 3)
        {
            Vector3 value = new Vector3(float.Parse(words[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture));
            return value;
        }

        return Vector3.zero;
    }
}
