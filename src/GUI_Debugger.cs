using UnityEngine;

/// <summary>
/// The game's debug lines, written to the log.
/// </summary>
public static class GUI_Debugger
{
    /// <summary>
    /// The extra data is the time and the scene.
    /// </summary>
    public static void PrintScreen(string text, bool extraData = true)
    {
        Debug.Log(extraData ? text + " (time " + Time.time.ToString("0.00") + ", scene " + Application.loadedLevelName + ")" : text);
    }

    public static void PrintScreenNoExtraData(string text)
    {
        PrintScreen(text, false);
    }
}
