/*
 * Handles a menu button: PlayGame picks the gameplay or tutorial scene and, for a new game, resets
 * and saves the starting values, while the back button returns to the menu or on to gameplay.
 * LoadLevel then fades out, waits delay seconds and loads the chosen level asynchronously, and the
 * static LoadingScene flag keeps a second press from starting another load during the fade.
 */
using UnityEngine;
using System.Collections;

public class LoadGame : MonoBehaviour
{
    public enum LoadBtnType
    { 
        PlayGame,
        TutorialManager
    }

    public LoadBtnType type;
    public float delay;
    public static bool LoadingScene;

    public string MenuScene = string.Empty;
    public string GamePlayScene = string.Empty;
    public string TutoiralScene = string.Empty;     
    /// <summary>
    /// Set when the first Dragon's Lair play sends the player to the tutorial, so the tutorial's
    /// back button continues to gameplay and not to the menu.
    /// </summary>
    public static bool GoingToGame = false;

    public void StartLoadLevel()
    {
        if (!LoadingScene) //stop from calling this coroutine over and over
        {
            StartCoroutine(LoadLevel());
        }
    }

    public IEnumerator LoadLevel()
    {
        string newLevel = string.Empty;

        if (type == LoadBtnType.PlayGame)//check if this this is the main menu play button
        {
            if (Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR)
            {
                newLevel = PlayerPrefsX.GetBool(Define.CurrentGame.ToString() + "_HasCompletedTutorial") ? GamePlayScene : TutoiralScene;

                
                if (newLevel == TutoiralScene)//first time going here? Then change play scene as well
                {
                    GoingToGame = true;
                }

                // The tutorial is marked done as soon as it is chosen, so later plays go straight
                // to gameplay.
                PlayerPrefsX.SetBool(Define.CurrentGame.ToString() + "_HasCompletedTutorial", true);
            }

            else
            {
                newLevel = GamePlayScene;

                if (Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR_2)
                {
                    // A new Dragon's Lair 2 game clears pickups, flipped scenes, score and lives
                    // and saves at once, overwriting the earlier save.
                    if (!Define.Continuing)
                    {
                        Debug.Log("Clearing Old Values");

                        foreach (GameManager.Pickups p in GameManager.InGamePickups)
                        {
                            p.PickedUp = false;
                        }

                        GameManager.FlippedScenes.Clear();
                        GameManager.CurrentSceneName = "1";
                        GameManager.currentScore = 0;
                        GameManager.currentLives = GameManager.startingLives;
                        GameManager.SaveGame();
                    }
                }

                else
                {
                    // Other games reset only the scene name to "1" before saving.
                    if (!Define.Continuing)
                    {
                        GameManager.CurrentSceneName = "1";
                        GameManager.SaveGame();
                    }
                }
            }
        }

        else//if not then its the back button
        {
            newLevel = (GoingToGame) ? GamePlayScene : MenuScene;

            if (GoingToGame)
            {
                GoingToGame = false;
            }
        }

        LoadingScene = true;
        FadeToBlackManager.TriggerFade();//fade to black

        if (delay != 0)
        {
            float t = 0;
            // t reaches 1 after about delay seconds, since each frame adds its share of that time.
            while (t <= 1)
            {
                t += Time.deltaTime / delay;
                yield return 0;
            }
        }
        
        AsyncOperation async = Application.LoadLevelAsync(newLevel);
        // Cleared right after the async load starts, so the button works again if this object
        // survives the load.
        LoadingScene = false;
        yield return async;
    }
}
