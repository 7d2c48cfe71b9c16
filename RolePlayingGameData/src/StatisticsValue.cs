namespace RolePlayingGameData
{
    /// <summary>
    /// A set of statistics modifiers kept in the player's save data. No statistics are in play
    /// yet, so it holds none.
    /// </summary>
    public struct StatisticsValue
    {
    }
}
