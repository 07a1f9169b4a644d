using UnityEngine;

/// <summary>
/// Game-wide types, constants and settings. CurrentGame is the game this build is of.
/// </summary>
public static class Define
{
    public enum CurrentGameType
    {
        DRAGONS_LAIR,
        DRAGONS_LAIR_2,
        SPACE_ACE
    }

    public static CurrentGameType CurrentGame = CurrentGameType.DRAGONS_LAIR;

    /// <summary>
    /// (int) of a key indexes an action's deathKeyVideos, so the order here is the order of that
    /// list in the scene lists.
    /// </summary>
    public enum ActionKeyType
    {
        NONE = 0,
        UP = 1,
        DOWN = 2,
        LEFT = 3,
        RIGHT = 4,
        ATTACK = 5,
        ANY = 6
    }

    public enum ActionDifficulty
    {
        ALL,
        CADET,
        CAPTAIN,
        ACE,
        NO_CADET,
        NO_CAPTAIN,
        NO_ACE
    }

    /// <summary>
    /// Pickup icon i shows type i + 1.
    /// </summary>
    public enum PickupType
    {
        NONE = 0,
        PICKUP_1 = 1,
        PICKUP_2 = 2
    }

    public static readonly Color FadedIn = new Color(1f, 1f, 1f, 1f);
    public static readonly Color FadedOut = new Color(1f, 1f, 1f, 0f);
    public static readonly Color InactiveColor = new Color(1f, 1f, 1f, 0.5f);

    /// <summary>
    /// True until the main menu's first Start.
    /// </summary>
    public static bool Startup = true;
    public static bool Continuing = false;

    public static float SFX_VolumeLevel = 0f;
    public static float BG_VolumeLevel = 0f;

    public static bool DoingFromStreamedAssetsFolder
    {
        get { return IsPlatformPC(); }
    }

    public static string androidDataPath
    {
        get { return Application.persistentDataPath; }
    }

    public static bool IsPlatformPC()
    {
        return !Application.isMobilePlatform;
    }

    public static readonly Vector3 DragonsLairDefaultPos = Vector3.zero;
    public static readonly Vector3 DragonsLairDefaultScale = Vector3.one;
    public static readonly Vector3 DragonsLairCabientOverlayPos = new Vector3(0f, 60f, 0f);
    public static readonly Vector3 DragonsLairCabientOverlayScale = new Vector3(0.75f, 0.75f, 1f);
}
