/*
 * Tests whether a whole string is one or more digits, so an empty string fails.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class RegexUtil
{
    public RegexUtil()
    {
    }

    public static bool IsNumber(string input)
    {
        // \d also matches non-ASCII Unicode digits.
        Regex num = new Regex(@"^\d+$");
        return num.IsMatch(input);
    }
}
