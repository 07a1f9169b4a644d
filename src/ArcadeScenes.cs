/// <summary>
/// The first game's scenes, round by round. GetNextArcadeScene visits every round but the last
/// three times and the last twice, taking a different scene each time, so every round but the
/// last holds three scenes and the last two.
/// </summary>
public static class ArcadeScenes
{
    public static string[][] DragonsLair_ArcadeSceneList = new string[][]
    {
        new string[] { "S01 - Drawbridge", "S02 - Corridor", "S03 - Stairway" },
        new string[] { "S04 - Armory", "S05 - Cellar", "S20 - Falling Platform 9 levels" },
        new string[] { "S06 - Tower", "S07 - Throne Room" }
    };

    /// <summary>
    /// Home mode takes the same scenes in the same rounds.
    /// </summary>
    public static string[][] DragonsLair_HomeSceneList = new string[][]
    {
        new string[] { "S01 - Drawbridge", "S02 - Corridor", "S03 - Stairway" },
        new string[] { "S04 - Armory", "S05 - Cellar", "S20 - Falling Platform 9 levels" },
        new string[] { "S06 - Tower", "S07 - Throne Room" }
    };
}
