/*
 * Plays rewarded video ads and pays out only when a viewing is reported finished. One path sets
 * SceneStats.advertisingAward, which ChestBonus reads to add a copy of the reward when a chest
 * opens. The other adds CountingCoinsIdleTime.Revard to the coins again, saves them and refreshes
 * the counter. If no rewarded ad is ready, nothing is shown.
 */
using UnityEngine;

using UnityEngine.Advertisements;
public class ADS : Singleton<ADS>
{
    public CountingCoinsIdleTime CountingCoinsIdleTime;
    public PlayerStats PlayerStats;
    public UIManager UIManager;
    public SceneStats SceneStats;

    public bool ShowREWARDEDVIDEO()
    {
        bool Res= false;
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // Res and the award flag change only inside this callback, and only for a Finished
            // result; skipped or failed views change nothing.
            Advertisement.Show("rewardedVideo", new ShowOptions() { resultCallback = result => {
                if (result == ShowResult.Finished)
                {
                    SceneStats.advertisingAward = true;
                    Res = true;
                }
            } });
        }
        return Res;
    }

    public void IncreaseInMoneyForSimple()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", new ShowOptions() { resultCallback = result => {
                if (result == ShowResult.Finished)
                {
                    PlayerStats.Coins += CountingCoinsIdleTime.Revard;
                    PlayerStats.SaveCoins();
                    UIManager.UpdateCoinsCounter();
                }
            } });
        }
    }
}
