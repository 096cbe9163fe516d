/*
 * Credits coins earned while the game was closed or paused, estimated as how many enemies at the
 * player's current stage the total DPS could have killed in that time. It runs once at Start, and
 * again on resume after more than 120 seconds away; each pause saves the session time. The payout
 * stays in Revard, which ADS adds a second time after a finished rewarded video.
 */
using System;
using UnityEngine;

public class CountingCoinsIdleTime : MonoBehaviour
{
    public SceneManager SceneManager;
    private PlayerStats PlayerStats;
    private SceneStats SceneStats;
    private UIManager UIManager;
    public  double Revard;
    bool IsSart=true;

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            PlayerStats.SaveDateLastSession();
        }
        if (!pause)
        {
            if ((DateTime.Now - PlayerStats.DateLastSession).TotalSeconds > 120 && !IsSart)
            {
                CountingCoins();
            }
        }
    }

    void Start()
    {
        PlayerStats = SceneManager.PlayerStats;
        SceneStats = SceneManager.SceneStats;
        UIManager = SceneManager.UIManager;

        if (IsSart)
        {
            CountingCoins();
            IsSart = false;
        }
    }
    public void CountingCoins()
    {
        // A saved time before this fixed cutoff counts as no earlier session, and nothing is paid.
        if (PlayerStats.DateLastSession < new DateTime(2000, 1, 1, 13, 0, 0))
        {
            return;
        }

        double HP;
        double TimeLongs=0;
        TimeLongs=(DateTime.Now - PlayerStats.DateLastSession).TotalSeconds;
        HP=SceneStats.CountingEnemyMaxHp((PlayerStats.NumZone_1)*5+PlayerStats.NumZone_2);
        
        // Seconds per kill, rounded up: HP 1000 with TotalDPS 30 gives 34, so 3600 seconds away
        // gives 105 kills. With TotalDPS 0 the time is infinite and the kill count is 0.
        double Timer = Math.Ceiling(HP/PlayerStats.TotalDPS);
        int CountCoins = (int)(TimeLongs/Timer);
        // Pay per kill is HP / EnemyCoins truncated, or 1 when that truncates to 0, so 105 kills
        // at 20 each pay 2100.
        Revard = (Math.Truncate(HP / SceneStats.EnemyCoins)) == 0 ? CountCoins : CountCoins * (Math.Truncate(HP / SceneStats.EnemyCoins));
        PlayerStats.Coins += Revard;
        PlayerStats.SaveCoins();
        UIManager.UpdateCoinsCounter();
        if (Revard>0)
        {
            // Coins are credited for any gap, but the window appears only when the gap is above
            // 120 seconds.
            if ((DateTime.Now - PlayerStats.DateLastSession).TotalSeconds > 120)
            {
                UIManager.WindowCountingCoinsIdleTimeActiv(true);
                UIManager.UpdateCountingCoinsIdleTime(ClassOfStaticOperations.ConvertingNumber(Revard));
            }
        }
    }
}
