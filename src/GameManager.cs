/*
 * Runs the game session: it keeps the score, lives, run progress and pickups in static fields so
 * other scripts can read and change them without a reference, while one scene instance owns the
 * labels, sprites and beep sources. Start copies the inspector references into the static mirrors,
 * loads saved lives and score when continuing, and then creates the first clip. GetNextArcadeScene
 * draws scenes row by row from CurrentSceneList and removes each pick from SceneChoices, so
 * ResetSceneChoices must run first. The exit screen pauses and resumes the active VideoController,
 * and SaveGame writes the progress to PlayerPrefs under keys that depend on the game.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start; IncreaseScore, SetScore and SetLives read it without a null check, so they
    /// need a GameManager to have started.
    /// </summary>
    public static GameManager instance;
    public static VideoController ActiveVideoController;

    public UILabel score;
    public UILabel lives;
    [HideInInspector]
    public UISprite[] CurrentScoreSprites;
    [HideInInspector]
    public UISprite[] CurrentLiveSprites;
    public UISprite[] scoreSprites;
    public UISprite[] liveSprites;

    public UISprite[] CabinetScoreSprites;
    public UISprite[] CabinetLiveSprites;

    public AudioSource GoodMoveBeep;
    public AudioSource BadMoveBeep;

    /// <summary>
    /// Inspector view of SceneChoices, rebuilt by UpdateDebugList after each change.
    /// </summary>
    public List<IntList> DebugSceneChoices;

    /// <summary>
    /// Static values outlive scene loads, so they stay set until Start, LoadGame or a reset method
    /// overwrites them.
    /// </summary>
    public static int currentScore = 0;
    public static int currentLives = 5;
    public static int startingLives = 2;

    public static bool DoingMoveBeeps = true;

    public static bool ShowingMoveGuide = true;
    public static bool ShowingArcadeCabient = false;
    public static bool DoingSkipScene = false;
    public static bool JustDied = false;
    public static string OriginalSceneForAlt = null;
    public static bool Doing_AltScene = false;
    public static string SkipSceneVideoClip = null;
    public static string GameOverVideoClip = null;   
    public static string GameRespawnVideoClip = null;
    /// <summary>
    /// In Home mode this holds the last scene drawn; while it is non-null, Start keeps the respawn
    /// and skip state instead of resetting it.
    /// </summary>
    public static string CheckPtScene = null;
    public static bool DoingGameOver = false;

    public enum Diffculty
    {
        CADET = 0,
        CAPTAIN = 1,
        ACE = 2
    }

    public enum GameMode
    {
        Home = 0,
        Arcade = 1
    }

    public static Diffculty CurrentDiffculty = Diffculty.CADET;
    public static GameMode CurrentGameMode = GameMode.Arcade;

    public static bool IgnoringSwipeActions = true;

    public static GameObject CurrentVideoClip = null;
    public static string CurrentSceneName = "1";
    /// <summary>
    /// Keyed by scene root; a true value makes CloseExitScreen prefix the scene name with "1"
    /// before loading it.
    /// </summary>
    public static Dictionary<string, bool> FlippedScenes = new Dictionary<string, bool>();

    public static int CurrentRound = 0;
    public static int RoundsCompleted = 0;

    public const int MaxAmountOfRounds = 36;

    public const string Elevator_Floor_1 = "TestRoom_4";
    public const string Elevator_Floor_2 = "TestRoom_4";
    public const string DragonsLair = "Yellow_Room";

    public static bool Completed_1st_Pass = false;
    public static bool Completed_2nd_Pass = false;
    public static bool Completed_3rd_Pass = false;
    public static bool Completed_RedoList = false;
    public static bool DoingReDoList = false;

    public static List<string> ReDoList = new List<string>();

    /// <summary>
    /// One list per row of CurrentSceneList, holding the column indexes not yet drawn in that row.
    /// </summary>
    public static List<List<int>> SceneChoices = new List<List<int>>();

    public static string LastUsedScene = string.Empty;
    public static bool PassedLastScene = true;

    public string GameOverScene = "Scene_2_0_DragonsLair_MainMenu";
  
    public string ExitToLevel = string.Empty;

    public static bool DoingAutoPlay = false;
    /// <summary>
    /// With this set, a failed scene (PassedLastScene false) is returned again by
    /// GetNextArcadeScene instead of a new draw.
    /// </summary>
    public static bool ReplaySceneWhenFailed = false;
    public static bool ForceReplayOfLastScene = false;

    #region Pickup System

    [Serializable] 
    public class Pickups
    {
        bool pickedUp;
        Define.PickupType type;
        string sceneToReplay;

        public Pickups(Define.PickupType newType, string scene)
        {
            type = newType;
            sceneToReplay = scene;
            pickedUp = false;
        }

        public bool PickedUp
        {
            get { return pickedUp; }
            set { pickedUp = value; }
        }

        public Define.PickupType Type
        {
            get { return type; }            
        }

        public string SceneToReplay
        {
            get { return sceneToReplay; }
            set { sceneToReplay = value; }
        }
    }

    [HideInInspector]
    public static List<Pickups> InGamePickups = new List<Pickups>();
    
    #endregion
    
    public GameObject ExitScreen_Editor;
    /// <summary>
    /// Static copy of ExitScreen_Editor so that static methods can reach it; the other _Editor
    /// fields are mirrored in the same way.
    /// </summary>
    public static GameObject ExitScreen;

    public GameObject PickupObjects_Editor;
    public static GameObject PickupObjects;


    public UISprite[] PickupIcons_Editor;
    public static UISprite[] PickupIcons;

    public GameObject PickupText_Editor;
    public static GameObject PickupText;

    #region Debug List

    /// <summary>
    /// Rows are rounds and entries are scene names; GetNextArcadeScene uses CurrentRound as the row
    /// index.
    /// </summary>
    public static string[][] CurrentSceneList;

    [Serializable]
    public struct IntList
    {
        public List<int> vals; 
    }

    #endregion

    public GameObject CabinetOverlay;
    public GameObject NormalOverlay;

    void Start()
    {
        // The static mirrors have to be filled before anything calls the static exit-screen or
        // pickup methods.
        ExitScreen = ExitScreen_Editor;
        PickupObjects = PickupObjects_Editor;
        PickupIcons = PickupIcons_Editor;
        PickupText = PickupText_Editor;

        instance = this;  
       
        // Saved lives are used only when continuing and above zero. A saved 0 falls back to
        // startingLives (2).
        // SaveGame writes Space Ace's keys with the "SA_" prefix and the others without it.
        string savePrefix = (Define.CurrentGame == Define.CurrentGameType.SPACE_ACE) ? "SA_" : string.Empty;
        currentLives = (Define.Continuing && PlayerPrefs.GetInt(savePrefix + "CurrentLives") > 0) ? PlayerPrefs.GetInt(savePrefix + "CurrentLives") : startingLives;            
        currentScore = (Define.Continuing) ? PlayerPrefs.GetInt(savePrefix + "CurrentScore") : 0;
            
        // This has to run before SetScore and SetLives, because they write to the sprite arrays
        // that it selects.
        SetUpForSceneType();

        SetScore(currentScore);
        SetLives(currentLives);

        GUI_Debugger.PrintScreenNoExtraData("Started");

		// A Home mode checkpoint (CheckPtScene set) keeps its respawn and skip state across this
		// scene load; without one, that state is cleared.
		if (CheckPtScene == null)
        {
           ResetGameManagerValues();
        }

        VideoImporter.instance.CreateFirstClip();
    }

    private void Update()
    {
        // F10 toggles autoplay, and Escape opens the exit screen or closes it if it is already
        // showing.
        if (Input.GetKeyDown(KeyCode.F10))
        {
            DoingAutoPlay = !DoingAutoPlay;
            GUI_Debugger.PrintScreenNoExtraData("Debug On: " + DoingAutoPlay);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (ExitScreen.activeInHierarchy)
            {
                CloseExitScreen();
            }
            else
            {
                OpenExitScreen();
            }
        }
    }

    /// <summary>
    /// Instance wrapper so that a UI button event can call the static method.
    /// </summary>
    public void OpenExitScreen_Editor()
    {
        OpenExitScreen();
    }

    static public void OpenExitScreen(bool showPickupText = false)
    {
        // No pause when no clip is active, during its first 0.1 of timePassed, in a respawn scene,
        // or right after a death.
        if (ActiveVideoController == null || ActiveVideoController.timePassed <= 0.1f || ActiveVideoController.clip.GetComponent<GeneralPlayVideoClip>().isRespawnScene || JustDied)
        {
            return;
        }

        ActiveVideoController.clip.PauseVideo();

        // The direction and attack feedback objects are hidden while paused and turned back on by
        // CloseExitScreen.
        ActiveVideoController.UpFeedback.SetActive(false);
        ActiveVideoController.DownFeedback.SetActive(false);
        ActiveVideoController.RightFeedback.SetActive(false);
        ActiveVideoController.LeftFeedback.SetActive(false);
        ActiveVideoController.AttackFeedback.SetActive(false);
        ExitScreen.SetActive(true);

        // Only Dragon's Lair 2 shows the pickup panel; its icons are refreshed from InGamePickups
        // each time it opens.
        if (Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR_2)
        {            
            PickupObjects.SetActive(true);
            UpdatePickupIcons();      

            if (showPickupText)
            {
                PickupText.SetActive(true);
            }
        }
    }

    public void CloseExitScreen_Editor()
    {
        CloseExitScreen();
    }

    static public void CloseExitScreen()
    {
        // While pickup text is showing and a clip is current, Escape or Close leaves the screen
        // open.
        if (Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR_2 && PickupText.activeInHierarchy && CurrentVideoClip != null)
        {
            return;
        }
        
        if (CurrentVideoClip != null)
        {
            // Resumes the paused clip and turns the feedback objects back on, mirroring
            // OpenExitScreen.
            ActiveVideoController.clip.PlayVideoClip();

            ActiveVideoController.UpFeedback.SetActive(true);
            ActiveVideoController.DownFeedback.SetActive(true);
            ActiveVideoController.RightFeedback.SetActive(true);
            ActiveVideoController.LeftFeedback.SetActive(true);
            ActiveVideoController.AttackFeedback.SetActive(true);
        }

        if (Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR_2)
        {            
            if (PickupText.activeInHierarchy)
            {
                //need to call import with next scene since we jumped on player request
                string scene = InGamePickups.Where(x => !x.PickedUp).First().SceneToReplay;
                string root = VideoImporter.GetSceneRoot(scene);
                bool isFlipped = false;

                if (FlippedScenes.ContainsKey(root))
                {
                    isFlipped = FlippedScenes[root];
                    if (!scene.StartsWith("1") && isFlipped)
                    {
                        scene = "1" + scene;
                    }
                }                

                VideoImporter.CreateNextScene(scene, false, isFlipped);
            }

            PickupObjects.SetActive(false);
            
            // Puts back the "_Base" suffix removed by UpdatePickupIcons, so the next opening
            // starts again from uncollected icons.
            ResetPickupIcons();
            PickupText.SetActive(false);
        }

        ExitScreen.SetActive(false);
    }

    public void ExitGame()
    {
        // Only Dragon's Lair 2 and Space Ace write a save; ResetGameProgress then clears the
        // round, pass and pickup state before the exit level loads.
        if (Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR_2 || Define.CurrentGame == Define.CurrentGameType.SPACE_ACE)
        {
            SaveGame();
        }

        ResetGameProgress();               
        // A new Play after leaving starts a fresh run, not the Home mode checkpoint.
        CheckPtScene = null;
        Application.LoadLevel(ExitToLevel);
    }

    public void OnApplicationQuit()
    {
        SaveGame();
    }

    /// <summary>
    /// Saving on pause as well as on quit keeps progress when the app is suspended instead of
    /// closed.
    /// </summary>
    void OnApplicationPause(bool bPause)
    {
        if (bPause)
        {
            SaveGame();
        }
    }

    /// <summary>
    /// Dragon's Lair 2 writes unprefixed keys and Space Ace writes keys with "SA_", which is the
    /// split Start reads back; the original Dragon's Lair writes nothing here.
    /// </summary>
    public static void SaveGame()
    {       
        if (Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR_2)
        {
            PlayerPrefsX.SetBoolArray("Pickups_PickedUp", InGamePickups.Select(x => x.PickedUp).ToArray());

            PlayerPrefs.SetString("CurrentScene", CurrentSceneName);
            PlayerPrefs.SetInt("CurrentLives", currentLives);
            PlayerPrefs.SetInt("CurrentScore", currentScore);
            PlayerPrefs.SetInt("CurrentMode", CurrentGameMode == GameMode.Home ? 0 : 1);
            // The flipped-scene dictionary is stored as two parallel arrays; Dictionary's Keys and
            // Values enumerate in matching order, so entry i of each belongs together.
            PlayerPrefsX.SetStringArray("FlippedScenes_Scenes", FlippedScenes.Keys.ToArray());
            PlayerPrefsX.SetBoolArray("FlippedScenes_Flipped", FlippedScenes.Values.ToArray());
        }

        else if (Define.CurrentGame == Define.CurrentGameType.SPACE_ACE)
        {
            PlayerPrefs.SetString("SA_CurrentScene", CurrentSceneName);
            PlayerPrefs.SetInt("SA_CurrentLives", currentLives);
            PlayerPrefs.SetInt("SA_CurrentScore", currentScore);
            PlayerPrefs.SetString("SA_CurrentDifficulty", CurrentDiffculty.ToString());
            PlayerPrefs.SetInt("SA_PlayingReverse", VideoImporter.playingReverse ? 1 : 0);
        }
    }

    /// <summary>
    /// Clears the checkpoint, death, skip, alt-scene and replay state, but not the score, lives or
    /// pass flags.
    /// </summary>
    public static void ResetGameManagerValues()
    {
        CheckPtScene = null;
        GameRespawnVideoClip = null;
        JustDied = false;
        DoingSkipScene = false;
        SkipSceneVideoClip = null;
        Doing_AltScene = false;
        OriginalSceneForAlt = null;
        PassedLastScene = true;
        LastUsedScene = string.Empty;
        // If a roll-up coroutine stopped before its last line, this flag would make later roll-ups
        // wait forever; clearing it here lets them start.
        DoingRollUpAnimation = false;
        ForceReplayOfLastScene = false;
    }

    public static void ResetArcadeVals()
    {
        ResetSceneChoices();
        ResetGameProgress();      
    }

    /// <summary>
    /// Rebuilds one list of column indexes per row; for example, a row of three scenes gets [0, 1,
    /// 2]. Scene lists exist only for Dragon's Lair, and the other games only log an error here.
    /// </summary>
    public static void ResetSceneChoices()
    {
        SceneChoices = new List<List<int>>();

        if (Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR)
        {
            if (CurrentGameMode == GameMode.Arcade)
            {
                CurrentSceneList = ArcadeScenes.DragonsLair_ArcadeSceneList;
            }

            else if (CurrentGameMode == GameMode.Home)
            {
                CurrentSceneList = ArcadeScenes.DragonsLair_HomeSceneList;
            }
        }

        else if (Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR_2)
        {
            Debug.LogError("THIS HAS NOT BEEN SETUP YET");

        }

        else if (Define.CurrentGame == Define.CurrentGameType.SPACE_ACE)
        {
            Debug.LogError("THIS HAS NOT BEEN SETUP YET");
        }

        for (int i = 0; i < CurrentSceneList.Length; ++i)
        {
            List<int> choices = new List<int>();

            for (int j = 0; j < CurrentSceneList[i].Length; ++j)
            {
                choices.Add(j);
            }
            
            SceneChoices.Add(choices);
        }

        if (instance != null)
        {
            instance.UpdateDebugList();
        }
    }

    public void UpdateDebugList()
    {
        // Each IntList shares its list with SceneChoices, so removals from SceneChoices also show
        // in the inspector.
        DebugSceneChoices = new List<IntList>();

        for (int i = 0; i < SceneChoices.Count; ++i)
        {
           IntList intList = new IntList();
           intList.vals = SceneChoices[i];
           DebugSceneChoices.Add(intList);
        }        
    }


    /// <summary>
    /// Resets the round counter, pass flags, redo list and last-scene tracking, and marks every
    /// pickup as not collected.
    /// </summary>
    public static void ResetGameProgress()
    {
        CurrentRound = 0;
        RoundsCompleted = 0;

        Completed_1st_Pass = false;
        Completed_2nd_Pass = false;
        Completed_3rd_Pass = false;
        Completed_RedoList = false;
        DoingReDoList = false;
        ReDoList = new List<string>();

        PassedLastScene = true;
        LastUsedScene = string.Empty;

        GUI_Debugger.PrintScreenNoExtraData("Reset ");

        foreach (Pickups p in InGamePickups)
        {
            p.PickedUp = false;
        }
    }

    /// <summary>
    /// With N rows, the first two passes each end when CurrentRound reaches N: it wraps to 0 and
    /// sets the 1st and then the 2nd pass flag. After the 2nd pass, reaching row N-1 calls
    /// UpdateCompleted_3rd_Round. That sets DoingReDoList or Completed_RedoList, and either flag
    /// ends the random draws below.
    /// </summary>
    public static string GetNextArcadeScene()
    {
        if (CurrentRound >= CurrentSceneList.Length - 1 && Completed_2nd_Pass)
        {
            UpdateCompleted_3rd_Round();
        }
        
        else if (CurrentRound >= CurrentSceneList.Length)
        {
            CurrentRound = 0;

            if (!Completed_3rd_Pass && !Completed_2nd_Pass && Completed_1st_Pass)
            {
                UpdateCompleted_2nd_Round();
            }

            else if (!Completed_3rd_Pass && !Completed_2nd_Pass && !Completed_1st_Pass)
            {
                UpdateCompleted_1st_Round();
            }
        }

        if (!DoingReDoList && !Completed_RedoList)
        {
            // A replay returns LastUsedScene without advancing CurrentRound or removing a choice.
            if ((ReplaySceneWhenFailed && !PassedLastScene) || ForceReplayOfLastScene)
            {
                return LastUsedScene;
            }

            // Random.Range with int arguments excludes the upper bound, so the index is a valid
            // position in the remaining list.
            int index = UnityEngine.Random.Range(0, SceneChoices[CurrentRound].Count);
            
            int val = SceneChoices[CurrentRound][index];

            string nextScene = CurrentSceneList[CurrentRound][val];
                        
            // Removing the drawn index keeps later passes from picking the same scene in this row
            // again.
            SceneChoices[CurrentRound].RemoveAt(index);

            if (instance != null)
            {
                instance.UpdateDebugList();
            }

            GUI_Debugger.PrintScreen("~~~~ Current round: " + CurrentRound + ", " + nextScene + " ~~~~", false);

            ++CurrentRound;
            LastUsedScene = nextScene;

            if (CurrentGameMode == GameMode.Home)
            {
                CheckPtScene = nextScene;
            }

            return nextScene;         
        }
        
        else if (DoingReDoList && ReDoList.Count > 0)
        {
            GUI_Debugger.PrintScreen("~~~~~~~~~~~~~ Doing redoList remaining clips to be redone: " + ReDoList.Count + ", " +  ReDoList[0], false);
            // Returns the first redo entry without removing it, so the same scene comes back until
            // that list changes.
            return ReDoList[0];
        }

        else if (Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR && CurrentGameMode == GameMode.Home && !PassedLastScene)
        {
            return LastUsedScene;
        }

        GUI_Debugger.PrintScreen("~~~~~~~~~~~~~ Finished all clips do Boss Battle (S30 - Dragon's Lair)", false);

        // Every game and the fallthrough case return the same final scene name.
        if (Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR)
        {
            return "S30 - Dragon's Lair";
        }
            
        else if (Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR_2)
        {
            return "S30 - Dragon's Lair";
        }

        else if (Define.CurrentGame == Define.CurrentGameType.SPACE_ACE)
        {
            return "S30 - Dragon's Lair";
        }

        return "S30 - Dragon's Lair";
    }
    public static void UpdateCompleted_1st_Round()
    {
        Completed_1st_Pass = true;
        GUI_Debugger.PrintScreenNoExtraData("Completed_1st_Pass");
    }

    public static void UpdateCompleted_2nd_Round()
    {
        Completed_2nd_Pass = true;
        GUI_Debugger.PrintScreenNoExtraData("Completed_2nd_Pass");
    }

    /// <summary>
    /// Can be reached on several calls; the flag and log are set once, and then the redo list
    /// decides which state follows.
    /// </summary>
    public static void UpdateCompleted_3rd_Round()
    {
        if (!Completed_3rd_Pass)
        {
            Completed_3rd_Pass = true;
            GUI_Debugger.PrintScreenNoExtraData("Completed_3rd_Pass");
        }

        if (ReDoList.Count > 0)
        {
            DoingReDoList = true;
        }

        else
        {
            Completed_RedoList = true;
        }
    }

    /// <summary>
    /// The value changes at once, while the display catches up through the roll-up coroutine.
    /// </summary>
    public static void IncreaseScore(int val)
    {
        int prev = currentScore;
        currentScore += val;

        instance.StartCoroutine(instance.RollUpAnimaiton(prev, currentScore));
    }

    /// <summary>
    /// Sprite i shows the i-th digit from the right, and unused sprites show zero; for example,
    /// 1250 on six sprites gives "0","5","2","1","0","0". Digits beyond the sprite count are not
    /// drawn.
    /// </summary>
    public static void SetScore(int val)
    {
        instance.score.text = val.ToString("#,##0");
        string strippedVal = val.ToString();
        string prefix = (ShowingArcadeCabient) ? "Score_Cabinet_" : "Score_";

        for (int i = 0; i < instance.CurrentScoreSprites.Length; ++i)
        {
            if (i < strippedVal.Length)
            {
                instance.CurrentScoreSprites[i].spriteName = prefix + strippedVal[strippedVal.Length - 1 - i];
            }

            else
            {
                instance.CurrentScoreSprites[i].spriteName = prefix + "0";
            }
        }
    }

    public static bool DoingRollUpAnimation = false;
    /// <summary>
    /// Waits while another roll-up runs, so quick successive gains play one after another, each
    /// over 0.5 s.
    /// </summary>
    public IEnumerator RollUpAnimaiton(int OldScore, int NewScore)
    {
        while (DoingRollUpAnimation)
        {
            yield return 0;
        }

        DoingRollUpAnimation = true;

        float t = 0;
        float dur = 0.5f;

        while (t < 1)
        {
            // Dividing by dur makes t go from 0 to 1 in 0.5 s; at 60 fps that takes about 30
            // frames.
            t += Time.deltaTime / dur;
            t = Mathf.Min(t, 1);
            SetScore((int)Mathf.Lerp(OldScore, NewScore, t));

            yield return 0;
        }

        // Shows the exact end value, since the int cast on the lerped value truncates.
        SetScore(NewScore);

        DoingRollUpAnimation = false;
    }

    /// <summary>
    /// Uses up a life on each call; from 2 lives it returns false, false and then true on the third
    /// call, and the display is not updated when it returns true.
    /// </summary>
    public static bool isGameOver()
    {
        
        currentLives--;

        if (currentLives < 0)
        {
            return true;
        }

        SetLives(currentLives);
        return false;
    }

    public static void SetLives(int val)
    {
		
        // Same right-to-left digit layout as SetScore, using the same "Score_" sprite prefix.
        instance.lives.text = val.ToString("#,##0");
        string strippedVal = val.ToString();
        string prefix = (ShowingArcadeCabient) ? "Score_Cabinet_" : "Score_";

        for (int i = 0; i < instance.CurrentLiveSprites.Length; ++i)
        {
            if (i < strippedVal.Length)
            {
                instance.CurrentLiveSprites[i].spriteName = prefix + strippedVal[strippedVal.Length - 1 - i];
            }

            else
            {
                instance.CurrentLiveSprites[i].spriteName = prefix + "0";
            }
        }
    }

    public static void PickUpItem(Define.PickupType type)
    {
        // Marks the first pickup whose type matches the given one as collected.
        InGamePickups.Where(x => x.Type == type).FirstOrDefault().PickedUp = true;
    }

    public static void UpdatePickupIcons()
    {
        foreach (Pickups p in InGamePickups)
        {
            if (p.PickedUp)
            {
                // Icon index is Type minus 1, so type 1 uses icon 0; removing "_Base" switches to
                // the collected sprite.
                PickupIcons[(int)p.Type - 1].spriteName = PickupIcons[(int)p.Type - 1].spriteName.Replace("_Base", string.Empty);
            }
        }
    }

    public static void ResetPickupIcons()
    {
        foreach (UISprite icon in PickupIcons)
        {
            // The check keeps repeated resets from adding the suffix twice.
            if (!icon.spriteName.Contains("_Base"))
            {
                icon.spriteName += "_Base";
            }
        }
    }

    public void SetUpForSceneType()
    {
        if (ShowingArcadeCabient)
        {
            CabinetOverlay.SetActive(true);
            NormalOverlay.SetActive(false);
        }
        else
        {
            CabinetOverlay.SetActive(false);
            NormalOverlay.SetActive(true);
        }

        CurrentScoreSprites = (ShowingArcadeCabient) ? CabinetScoreSprites : scoreSprites;
        CurrentLiveSprites = (ShowingArcadeCabient) ? CabinetLiveSprites : liveSprites;
    }

    public void OnUp()
    {
        if (ActiveVideoController != null)
        {
            ActiveVideoController.OnUp();
        }
    }

    public void OnDown()
    {
        if (ActiveVideoController != null)
        {
            ActiveVideoController.OnDown();
        }
    }

    public void OnLeft()
    {
        if (ActiveVideoController != null)
        {
            ActiveVideoController.OnLeft();
        }
    }

    public void OnRight()
    {
        if (ActiveVideoController != null)
        {
            ActiveVideoController.OnRight();
        }
    }

    public void OnAttack()
    {
        if (ActiveVideoController != null)
        {
            ActiveVideoController.OnAttack();
        }
    }

    public static bool PlayingBeep()
    {
        if (instance == null)
        {
            return false;
        }


        // Only one beep plays at a time; a new one is skipped while either sound is still playing.
        return instance.GoodMoveBeep.isPlaying || instance.BadMoveBeep.isPlaying;
    }

    public static void TriggerGoodMoveBeep()
    {
        if (DoingMoveBeeps && instance != null && !PlayingBeep())
        {
            instance.GoodMoveBeep.Play();
        }
    }

    public static void TriggerBadMoveBeep()
    {
        if (DoingMoveBeeps && instance != null && !PlayingBeep())
        {
            instance.BadMoveBeep.Play();
        }
    }
}
