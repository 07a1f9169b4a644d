using UnityEngine;

/// <summary>
/// The timing-list test scene: plays the scene named in SceneToTest from the current game's scene
/// list, so its action windows can be checked. The test mode lasts while this scene is loaded.
/// </summary>
public class VideoQuestXMLMaker : MonoBehaviour
{
    public static bool DoingXMLTestScene = false;

    /// <summary>
    /// When set, each window passes by itself.
    /// </summary>
    public static bool DoingAutoPlay = false;

    public string SceneToTest = string.Empty;

    public void Start()
    {
        DoingXMLTestScene = true;
        VideoImporter.CreateNextScene(SceneToTest);
    }

    public void Update()
    {
        // F10 toggles auto-play, as in the game scene.
        if (Input.GetKeyDown(KeyCode.F10))
        {
            DoingAutoPlay = !DoingAutoPlay;
            GUI_Debugger.PrintScreenNoExtraData("Debug On: " + DoingAutoPlay);
        }
    }

    public void OnDestroy()
    {
        DoingXMLTestScene = false;
    }

    public void PlayDeathVideo(string deathScene)
    {
        GUI_Debugger.PrintScreenNoExtraData("Death video: " + deathScene);
        VideoImporter.CreateNextScene(deathScene);
    }
}
