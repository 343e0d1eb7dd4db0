/*
 * Looks up display text by key in a fixed table; an unknown key throws KeyNotFoundException.
 */
using System.Collections.Generic;

public static class Language
{
    private static readonly Dictionary<string, string> _texts = new Dictionary<string, string>()
    {
        { "REVIEW_HELLO", "Enjoying the battles?" },
        { "REVIEW_TEXT_GOOGLE", "Please take a moment to rate the game on Google Play." },
    };

    public static string Get(string key)
    {
        return _texts[key];
    }
}
