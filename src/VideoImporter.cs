using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;

/// <summary>
/// Reads the current game's scene list and creates the clips that VideoController and
/// GeneralPlayVideoClip play: scenes, death clips, pickup clips and skip clips.
/// </summary>
public class VideoImporter : MonoBehaviour
{
    public static VideoImporter instance;

    /// <summary>
    /// Set while scenes are played in reverse; actions marked ignoreOnReverse are then skipped.
    /// </summary>
    public static bool playingReverse = false;

    /// <summary>
    /// When set, next scenes follow the list's GoToScene fields instead of the arcade order.
    /// </summary>
    public static bool DoingXMLSceneList = false;

    public string GameCompleteScene = string.Empty;
    public Transform clipParent;

    /// <summary>
    /// Every clip of the current game by name, from the Resources file SceneLists/{game}.
    /// </summary>
    public static Dictionary<string, SceneData> Scenes = new Dictionary<string, SceneData>();

    [Serializable]
    public class SceneData
    {
        public string name;
        public string clip;
        public float clipDuration;
        public string mainDeath = "NO_CLIP";
        public List<ActionData> actions = new List<ActionData>();
    }

    /// <summary>
    /// One timed window of a scene, in seconds from the start of its clip. "NO_CLIP" means none.
    /// deathKeyVideos is indexed by (int) of the key pressed.
    /// </summary>
    [Serializable]
    public class ActionData
    {
        public float startFrame;
        public float endFrame;
        public List<Define.ActionKeyType> correctKeys = new List<Define.ActionKeyType>();
        public List<Define.ActionKeyType> deathKeys = new List<Define.ActionKeyType>();
        public List<string> deathKeyVideos = new List<string>();
        public string deathClip = "NO_CLIP";
        public List<string> flags = new List<string>();
        public Define.ActionDifficulty difficulty = Define.ActionDifficulty.ALL;
        public int score;
        public string GameOverClip = "NO_CLIP";
        public string checkpt;
        public string GoToSceneOnComplete = "NO_CLIP";
        public string GoToSceneOnDeath = "NO_CLIP";
        public string GoToSceneOnMiss = "NO_CLIP";
        public string GoToSceneOnPickup = "NO_CLIP";
        public string PickupClip = "NO_CLIP";
        public List<Define.ActionKeyType> pickupKeys = new List<Define.ActionKeyType>();
        public Define.PickupType pickupType = Define.PickupType.NONE;
        public List<Define.ActionKeyType> altSceneKeys = new List<Define.ActionKeyType>();
        public bool ignoreOnReverse;
        public List<Define.ActionKeyType> displayMoves = new List<Define.ActionKeyType>();
    }

    public void Awake()
    {
        instance = this;
        LoadSceneList();
    }

    /// <summary>
    /// Each Scene element holds one element per field; lists are comma separated. Missing fields
    /// keep their defaults.
    /// </summary>
    public static void LoadSceneList()
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        TextAsset xmlSrc = (TextAsset)Resources.Load("SceneLists/" + Define.CurrentGame.ToString(), typeof(TextAsset));
        xmlDoc.LoadXml(xmlSrc.text);

        Scenes = new Dictionary<string, SceneData>();

        foreach (XmlNode node in xmlDoc.DocumentElement.SelectNodes("Scene"))
        {
            SceneData scene = new SceneData();
            scene.name = Text(node, "name", null);
            scene.clip = Text(node, "clip", null);
            scene.clipDuration = Seconds(node, "clipDuration");
            scene.mainDeath = Text(node, "mainDeath", "NO_CLIP");

            foreach (XmlNode a in node.SelectNodes("Action"))
            {
                ActionData action = new ActionData();
                action.startFrame = Seconds(a, "startFrame");
                action.endFrame = Seconds(a, "endFrame");
                action.correctKeys = Keys(a, "correctKeys");
                action.deathKeys = Keys(a, "deathKeys");
                action.deathKeyVideos = List(a, "deathKeyVideos");
                // Keys without a video of their own fall back to the action's deathClip.
                while (action.deathKeyVideos.Count <= (int)Define.ActionKeyType.ANY)
                {
                    action.deathKeyVideos.Add("NO_CLIP");
                }
                action.deathClip = Text(a, "deathClip", "NO_CLIP");
                action.flags = List(a, "flags");
                action.difficulty = (Define.ActionDifficulty)Enum.Parse(typeof(Define.ActionDifficulty), Text(a, "difficulty", "ALL"));
                action.score = int.Parse(Text(a, "score", "0"));
                action.GameOverClip = Text(a, "GameOverClip", "NO_CLIP");
                action.checkpt = Text(a, "checkpt", null);
                action.GoToSceneOnComplete = Text(a, "GoToSceneOnComplete", "NO_CLIP");
                action.GoToSceneOnDeath = Text(a, "GoToSceneOnDeath", "NO_CLIP");
                action.GoToSceneOnMiss = Text(a, "GoToSceneOnMiss", "NO_CLIP");
                action.GoToSceneOnPickup = Text(a, "GoToSceneOnPickup", "NO_CLIP");
                action.PickupClip = Text(a, "PickupClip", "NO_CLIP");
                action.pickupKeys = Keys(a, "pickupKeys");
                action.pickupType = (Define.PickupType)Enum.Parse(typeof(Define.PickupType), Text(a, "pickupType", "NONE"));
                action.altSceneKeys = Keys(a, "altSceneKeys");
                action.ignoreOnReverse = Text(a, "ignoreOnReverse", "false") == "true";
                action.displayMoves = Keys(a, "displayMoves");
                scene.actions.Add(action);

                // Each pickup type is found in one scene, the one replayed while it is missing.
                if (Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR_2 && action.pickupType != Define.PickupType.NONE && !GameManager.InGamePickups.Any(x => x.Type == action.pickupType))
                {
                    GameManager.InGamePickups.Add(new GameManager.Pickups(action.pickupType, scene.name));
                }
            }

            Scenes[scene.name] = scene;
        }
    }

    static string Text(XmlNode node, string field, string defaultValue)
    {
        XmlNode child = node.SelectSingleNode(field);
        return child == null ? defaultValue : child.InnerText.Trim();
    }

    static float Seconds(XmlNode node, string field)
    {
        return float.Parse(Text(node, field, "0"), System.Globalization.CultureInfo.InvariantCulture);
    }

    static List<string> List(XmlNode node, string field)
    {
        return Text(node, field, string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();
    }

    static List<Define.ActionKeyType> Keys(XmlNode node, string field)
    {
        return List(node, field).Select(x => (Define.ActionKeyType)Enum.Parse(typeof(Define.ActionKeyType), x)).ToList();
    }

    /// <summary>
    /// A new game of the first game starts its arcade order, or at a set checkpoint. The other
    /// games start at CurrentSceneName, read back from the save when continuing.
    /// </summary>
    public void CreateFirstClip()
    {
        if (Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR)
        {
            if (GameManager.CheckPtScene == null)
            {
                GameManager.ResetArcadeVals();
                CreateNextScene(GameManager.GetNextArcadeScene());
            }
            else
            {
                CreateNextScene(GameManager.CheckPtScene);
            }
            return;
        }

        if (Define.Continuing && Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR_2)
        {
            GameManager.CurrentSceneName = PlayerPrefs.GetString("CurrentScene", "1");
            GameManager.CurrentGameMode = (GameManager.GameMode)PlayerPrefs.GetInt("CurrentMode", (int)GameManager.GameMode.Arcade);

            bool[] pickedUp = PlayerPrefsX.GetBoolArray("Pickups_PickedUp");
            for (int i = 0; i < pickedUp.Length && i < GameManager.InGamePickups.Count; i++)
            {
                GameManager.InGamePickups[i].PickedUp = pickedUp[i];
            }

            string[] scenes = PlayerPrefsX.GetStringArray("FlippedScenes_Scenes");
            bool[] flipped = PlayerPrefsX.GetBoolArray("FlippedScenes_Flipped");
            GameManager.FlippedScenes = new Dictionary<string, bool>();
            for (int i = 0; i < scenes.Length; i++)
            {
                GameManager.FlippedScenes[scenes[i]] = flipped[i];
            }
        }
        else if (Define.Continuing && Define.CurrentGame == Define.CurrentGameType.SPACE_ACE)
        {
            GameManager.CurrentSceneName = PlayerPrefs.GetString("SA_CurrentScene", "1");
            GameManager.CurrentDiffculty = (GameManager.Diffculty)Enum.Parse(typeof(GameManager.Diffculty), PlayerPrefs.GetString("SA_CurrentDifficulty", "CADET"));
            playingReverse = PlayerPrefs.GetInt("SA_PlayingReverse") == 1;
        }

        string root = GetSceneRoot(GameManager.CurrentSceneName);
        bool isFlipped = Define.CurrentGame == Define.CurrentGameType.DRAGONS_LAIR_2 && GameManager.FlippedScenes.ContainsKey(root) && GameManager.FlippedScenes[root];
        CreateNextScene(GameManager.CurrentSceneName, false, isFlipped);
    }

    /// <summary>
    /// "GAME_COMPLETE" ends the game; any other name plays that scene. While a skip is pending the
    /// skip clip plays first and goes on to the scene asked for when it ends.
    /// </summary>
    public static void CreateNextScene(string scene, bool isDeathClip = false, bool flipped = false)
    {
        if (GameManager.DoingSkipScene)
        {
            GameManager.DoingSkipScene = false;
            CreateClip(GameManager.SkipSceneVideoClip, false, false).GetComponent<GeneralPlayVideoClip>().SetupNextScene(scene);
            return;
        }

        if (scene == "GAME_COMPLETE")
        {
            HighScoreManager.PlayerCompletedGame = true;

            if (Define.CurrentGame != Define.CurrentGameType.DRAGONS_LAIR_2 && MakesTheTable(GameManager.currentScore))
            {
                HighScoreManager.TriggerSubmitNewHighScorePrompt();
            }
            else
            {
                Application.LoadLevel(instance.GameCompleteScene);
            }
            return;
        }

        CreateClip(scene, flipped, isDeathClip);
        GameManager.JustDied = false;
    }

    /// <summary>
    /// A life goes. On game over the game-over clip plays and its end loads the game-over scene;
    /// otherwise the death clip plays and its end goes on to nextScene.
    /// </summary>
    public static void PlayDeathScene(string clip, string nextScene)
    {
        GameManager.JustDied = true;

        if (GameManager.isGameOver())
        {
            GameManager.DoingGameOver = true;
            CreateClip(GameManager.GameOverVideoClip ?? clip, false, true);

            if (Define.CurrentGame != Define.CurrentGameType.DRAGONS_LAIR_2 && MakesTheTable(GameManager.currentScore))
            {
                HighScoreManager.TriggerSubmitNewHighScorePrompt();
            }
            return;
        }

        CreateClip(clip, false, false).GetComponent<GeneralPlayVideoClip>().SetupNextScene(nextScene);
    }

    /// <summary>
    /// The saved table is read first, so the check and a later entry work on the table as it
    /// stands.
    /// </summary>
    static bool MakesTheTable(int score)
    {
        HighScoreManager.GetScores();
        return HighScoreManager.DidPlayerSetNewHighScore(score);
    }

    public static void PlayPickupScene(string clip, string nextScene)
    {
        CreateClip(clip, false, false).GetComponent<GeneralPlayVideoClip>().SetupNextScene(nextScene);
    }

    /// <summary>
    /// Clips that are not scenes of the list (deaths, pickups, skips) get a SceneData with no
    /// actions, and only their GeneralPlayVideoClip moves on when they end.
    /// </summary>
    static GameObject CreateClip(string scene, bool flipped, bool isDeathClip)
    {
        SceneData data;
        if (!Scenes.TryGetValue(scene, out data))
        {
            GUI_Debugger.PrintScreenNoExtraData("No scene data for " + scene);
            data = new SceneData { name = scene, clip = scene };
        }

        GameObject clipObj = Instantiate(Resources.Load("Prefabs/VideoClipPrefab")) as GameObject;
        clipObj.transform.parent = instance.clipParent;
        clipObj.transform.localPosition = Define.DragonsLairDefaultPos;
        clipObj.transform.localScale = Define.DragonsLairDefaultScale;
        clipObj.name = scene;

        GeneralPlayVideoClip video = clipObj.GetComponent<GeneralPlayVideoClip>();
        video.MP4_Path = data.clip;
        video.playOnStart = true;
        video.flip = flipped;
        video.isDeathClip = isDeathClip;
        video.isRespawnScene = data.actions.Any(x => x.flags.Contains("respawn"));

        VideoController controller = clipObj.GetComponent<VideoController>();
        controller.clipData = data;
        controller.isDeathClip = isDeathClip;
        controller.isDyingVideo = data.actions.Count == 0;
        controller.enabled = true;

        return clipObj;
    }

    /// <summary>
    /// The scene's own id: the mirrored "13" and "3" both give "3", and "22_JUMP" gives "22", so
    /// all variants of one scene share one FlippedScenes key.
    /// </summary>
    public static string GetSceneRoot(string scene)
    {
        string root = scene.Split('_')[0];
        return (root.Length > 1 && root.StartsWith("1")) ? root.Substring(1) : root;
    }
}
