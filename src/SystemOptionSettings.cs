/// <summary>
/// The player's options.
/// </summary>
public static class SystemOptionSettings
{
    /// <summary>
    /// Lights only the first of an action's display moves.
    /// </summary>
    public static bool OnlyDisplayFirstActionInput = false;
}
