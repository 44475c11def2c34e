public class PlayerManager
{
    ///<summary>
    ///	PlayerManager: the player's stats.
    ///</summary>
    private static PlayerStats stats = new PlayerStats();

    public static PlayerStats GetStats()
    {
        return stats;
    }
}
