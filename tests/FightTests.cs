using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests : SceneTest
{
    [Fact]
    public void TapsKillTheEnemyWhoseCoinsFlyToTheCounter()
    {
        Start();
        var enemy = Stats.TargetEnemyStats;
        var output = Run("tap");
        Assert.Contains("EnemyTextHP: 5", output);
        Assert.Contains("DamageValue/DamageText(Clone): 5", output);
        Assert.Contains("TouchAttack", Find<Touch>().AnimTouch.Triggers);
        Assert.True(Find<Touch>().AudioSource.isPlaying);
        Assert.Equal(1, Player.TotalTouch);
        Run("tap");
        Assert.False(enemy);
        Assert.Equal("Enemies1/10", Show("CountEnemy"));
        Assert.Equal("10", Show("EnemyTextHP"));
        Assert.Equal("0", Show("CoinsCounter"));
        Run("wait 6");
        Assert.Equal("3", Show("CoinsCounter"));
        Assert.Equal("1", Show("WindowStatistics/StatisticsUpdate/StatsKillsMonstersValue"));
    }

    [Fact]
    public void VoicesAndEffectsOffPlayNothing()
    {
        Start(s => { s.Voices = false; s.Effects = false; });
        var enemy = Stats.TargetEnemyStats;
        Run("tap");
        Assert.False(enemy.AudioSource.isPlaying);
        Assert.False(Find<Touch>().AudioSource.isPlaying);
    }

    [Fact]
    public void CriticalHitsDoubleWithTheSpellAndGrowWithCriticalDamage()
    {
        Start(s => { s.СriticalСhance = 50; s.PlayerLvL = 200; });
        Player.CriticalDamageMultiplier = 50;
        Run("press Spell3 UseSpell");
        var label = Find<DamageValue>();
        for (int i = 0; i < 10; i++)
        {
            Run("tap");
            var text = label.TextDamageMass[(label.numText + 4) % 5];
            Assert.Equal(new Color32(255, 0, 0, 255), text.TextDamage.color);
            // A critical hit doubles the damage and adds half for CriticalDamageMultiplier 50.
            Assert.Equal(ClassOfStaticOperations.ConvertingNumber(Player.Damage * 3), text.TextDamage.text);
        }
    }

    [Fact]
    public void TheAdAwardAndTheGoldSpellEachAddTheRewardOnce()
    {
        Start(s => s.PlayerLvL = 300);
        Run("press Spell0 UseSpell", "press Spell4 UseSpell");
        var coins = Player.Coins;
        Taps.Kill();
        Run("wait 6");
        Assert.Equal(coins + 3 * Stats.TargetEnemyStats.RewardCoins, Player.Coins);
    }

    [Fact]
    public void ADeadEnemyPaysNothingMore()
    {
        Start();
        var enemy = Stats.TargetEnemyStats;
        Taps.Kill();
        enemy.TakeDamege(100);
        enemy.PlayerClick(false);
        Run("wait 6");
        Assert.Equal(3, Player.Coins);
        Assert.Equal(1, Player.TotalKillsMonsters);
        Assert.Equal(1, Player.NumMob);
    }
}
