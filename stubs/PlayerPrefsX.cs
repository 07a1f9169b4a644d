// Stand-in for PlayerPrefsX: bools and arrays kept in PlayerPrefs (arrays as JSON strings).
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool GetBool(string name, bool defaultValue = false)
    {
        return PlayerPrefs.GetInt(name, defaultValue ? 1 : 0) == 1;
    }

    public static void SetBool(string name, bool value)
    {
        PlayerPrefs.SetInt(name, value ? 1 : 0);
    }

    static T[] GetArray<T>(string key)
    {
        string text = PlayerPrefs.GetString(key);
        return text == string.Empty ? new T[0] : JsonSerializer.Deserialize<T[]>(text);
    }

    public static int[] GetIntArray(string key) { return GetArray<int>(key); }
    public static string[] GetStringArray(string key) { return GetArray<string>(key); }
    public static bool[] GetBoolArray(string key) { return GetArray<bool>(key); }
    public static void SetIntArray(string key, int[] intArray) { PlayerPrefs.SetString(key, JsonSerializer.Serialize(intArray)); }
    public static void SetStringArray(string key, string[] stringArray) { PlayerPrefs.SetString(key, JsonSerializer.Serialize(stringArray)); }
    public static void SetBoolArray(string key, bool[] boolArray) { PlayerPrefs.SetString(key, JsonSerializer.Serialize(boolArray)); }
}
