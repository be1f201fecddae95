// Stand-in for the PlayerPrefsX utility: longs, bools and arrays kept through the game's PlayerPrefs wrapper (src/PlayerPrefs.cs), so they are registered and saved like the game's other keys.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

public static class PlayerPrefsX
{
    /// <summary>
    /// Stored as a string holding the number, e.g. "1350".
    /// </summary>
    public static void SetLong(string key, long value)
    {
        PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// 0 when the key is missing or does not hold a number.
    /// </summary>
    public static long GetLong(string key)
    {
        long value;
        if (PlayerPrefs.HasKey(key)
            && long.TryParse(PlayerPrefs.GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
        {
            return value;
        }
        return 0;
    }

    /// <summary>
    /// Stored as an int, 1 for true and 0 for false.
    /// </summary>
    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public static bool GetBool(string key, bool defaultValue)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return defaultValue;
        }
        return PlayerPrefs.GetInt(key) != 0;
    }

    /// <summary>
    /// Stored as one string of comma-separated numbers, e.g. "3,-1,0". An empty array is "".
    /// </summary>
    public static void SetIntArray(string key, int[] values)
    {
        string[] parts = new string[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            parts[i] = values[i].ToString(CultureInfo.InvariantCulture);
        }
        PlayerPrefs.SetString(key, string.Join(",", parts));
    }

    /// <summary>
    /// An empty array when the key is missing.
    /// </summary>
    public static int[] GetIntArray(string key)
    {
        string stored = PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : "";
        if (stored.Length == 0)
        {
            return new int[0];
        }
        string[] parts = stored.Split(',');
        int[] values = new int[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            values[i] = int.Parse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture);
        }
        return values;
    }

    /// <summary>
    /// Stored as one string of length-prefixed entries, "length:text" each, so any text fits:
    /// { "ab", "c:d" } is "2:ab3:c:d". An empty array is "".
    /// </summary>
    public static void SetStringArray(string key, string[] values)
    {
        StringBuilder stored = new StringBuilder();
        foreach (string value in values)
        {
            string text = value ?? "";
            stored.Append(text.Length.ToString(CultureInfo.InvariantCulture)).Append(':').Append(text);
        }
        PlayerPrefs.SetString(key, stored.ToString());
    }

    /// <summary>
    /// An empty array when the key is missing.
    /// </summary>
    public static string[] GetStringArray(string key)
    {
        string stored = PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : "";
        List<string> values = new List<string>();
        int position = 0;
        while (position < stored.Length)
        {
            int colon = stored.IndexOf(':', position);
            if (colon < 0)
            {
                throw new FormatException("PlayerPrefsX: \"" + key + "\" does not hold a string array");
            }
            int length = int.Parse(stored.Substring(position, colon - position), NumberStyles.None, CultureInfo.InvariantCulture);
            values.Add(stored.Substring(colon + 1, length));
            position = colon + 1 + length;
        }
        return values.ToArray();
    }
}
