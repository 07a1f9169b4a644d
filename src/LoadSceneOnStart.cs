/*
 * Loads the scene named by the static newScene on Start; TutorialManager rewrites that name before
 * reloading.
 */
using UnityEngine;

public class LoadSceneOnStart : MonoBehaviour
{
    public static string newScene = "Scene_2_0_DragonsLair_MainMenu";

    private void Start()
    {
        Application.LoadLevel(newScene);
    }
}
