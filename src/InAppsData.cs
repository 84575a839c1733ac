/// <summary>
/// Pays the reward of a rewarded ad watched to the end; GlobalConstant.watchVideo names it.
/// </summary>
public static class InAppsData
{
    // The GlobalConstant.watchVideo value of a coins reward.
    public const int WatchVideoCoins = 5;
    public const int RewardCoins = 100;

    public static void RewardedAdWatched()
    {
        // Coins go into GlobalConstant.money; MainMenu.Update shows and saves them.
        if (GlobalConstant.watchVideo == WatchVideoCoins)
        {
            GlobalConstant.money += RewardCoins;
        }
    }
}
