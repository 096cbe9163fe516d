/*
 * Plays a zone's boss fight: the boss appears after the normal enemies and has a timer. If the
 * timer runs out, a fresh boss takes its place. Leaving the fight brings back normal enemies and a
 * button to try again. Killing the boss moves the sub-zone forward, resets the enemy count, adds a
 * boss kill to the statistics and opens the reward chest. A boss on the fifth sub-zone leads on to
 * the next zone instead.
 */
using Xunit;

public class ZoneTests : SceneTest
{
    [Fact]
    public void TheTenthEnemyIsABossWhoseDeathMovesToTheNextZone()
    {
        // With nine kills saved, killing the current enemy brings up the boss.
        Start(s => s.NumMob = 9);
        Taps.Kill();
        var boss = Stats.TargetEnemyStats;
        Assert.True(boss.IsBoss);
        // The boss has 20 HP, twice the 10 HP of a normal enemy here.
        Assert.Equal("20", Show("EnemyTextHP"));
        Assert.NotNull(Show("Timer/TimerBoss"));
        Assert.NotNull(Show("BackLocation/TextBackLocation"));
        Run("tap");
        // After the one tap and the time passing the boss timer, the old boss object is destroyed.
        // Full HP on the new boss shows it started fresh.
        Run("wait 31");
        Assert.False(boss);
        Assert.True(Stats.TargetEnemyStats.IsBoss);
        Assert.Equal("20", Show("EnemyTextHP"));

        // Going back drops the timer and offers a BattleBoss button to return to the fight.
        Run("press SceneStats BackLocation");
        Assert.False(Stats.TargetEnemyStats.IsBoss);
        Assert.Null(Show("Timer/TimerBoss"));
        Assert.NotNull(Show("BattleBoss/TextBattleBoss"));
        Run("press SceneStats InButtleBoss");
        Assert.True(Stats.TargetEnemyStats.IsBoss);

        Taps.Kill();
        // The sub-zone number goes from 1 to 2 and the enemy count starts over.
        Assert.Equal("Zone: 0 - 2", Show("CurrentNumEnemy"));
        Assert.Equal("Enemies0/10", Show("CountEnemy"));
        Assert.Equal("1", Show("WindowStatistics/StatisticsUpdate/StatsKillsBossesValue"));
        Assert.Contains("ButtonRewardChest", Show("Windows"));
        Assert.False(Stats.TargetEnemyStats.IsBoss);
        Assert.Null(Show("Timer/TimerBoss"));
    }

    [Fact]
    public void TheBossOfTheFifthSubZoneLeadsToTheNextZoneAndItsBackground()
    {
        // Zone 1, sub-zone 5: killing this boss moves to zone 2, sub-zone 1.
        Start(s => { s.NumZone_1 = 1; s.NumZone_2 = 5; });
        Run("press SceneStats InButtleBoss");
        Taps.Kill();
        Assert.Equal("Zone: 2 - 1", Show("CurrentNumEnemy"));
        Assert.Equal("Background1", Show("Background"));
        // Restarting shows that the new zone was saved.
        Run("quit");
        Start();
        Assert.Equal("Zone: 2 - 1", Show("CurrentNumEnemy"));
    }
}
