using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameTests : SceneTest
{
    [Fact]
    public void RebirthGrantsSpiritAndResetsProgressButPets()
    {
        Start(s => { s.PlayerLvL = 450; s.LvLComrade[0] = 600; s.LvLPets[0] = 1; s.Spirit = 2; s.NumZone_2 = 3; });
        Run("press UIManager OpenWindowSpell");
        var output = Run("press Spell7 UseSpell");
        Assert.Contains("WindowRestart/TextWindowRebirthDescription: Start again from the first zone and get 2 spirit", output);
        Assert.Equal("WindowRestart", Show("Windows"));
        Run("press UIManager RestartGame");
        Assert.Equal((1, 0, 1, 4, 1), (Player.PlayerLvL, Player.NumZone_1, Player.NumZone_2, Player.Spirit, Player.LvLPets[0]));
        Assert.Equal("Level: 0", Show("WindowHeroes/Comrade0/TextLvL"));
        Assert.Null(Show("WindowHeroes/Comrade1/TextLvL"));
        Assert.Equal("4", Show("SpiritCounter"));
        Assert.Equal("", Show("Windows"));
    }

    [Fact]
    public void TimeAwayPaysCoinsAndTheAdPaysThemAgain()
    {
        // One companion of 2 DPS kills an enemy of 10 HP every 5 seconds, 3 coins each: an hour pays 2160.
        Start(s => { s.LvLComrade[0] = 1; s.DateLastSession = DateTime.Now.AddHours(-1).ToString(); });
        Assert.Equal(2160, Player.Coins);
        Assert.Contains("WindowCountingCoinsIdleTime", Show("Windows"));
        Assert.Equal("While you were away you earned 2160 coins", Show("WindowCountingCoinsIdleTime/TextRevard"));
        Run("press ADS IncreaseInMoneyForSimple");
        Assert.Equal(4320, Player.Coins);

        Advertisement.Result = ShowResult.Skipped;
        Run("press ADS IncreaseInMoneyForSimple");
        Assert.Equal(4320, Player.Coins);

        Run("pause");
        Player.DateLastSession = DateTime.Now.AddHours(-1);
        Run("resume");
        Assert.Equal(6480, Player.Coins);
    }

    static T WaitFor<T>() where T : UnityEngine.Object
    {
        for (int i = 0; i < 1000 && !Find<T>(); i++) Game.Wait(1);
        return Find<T>();
    }

    [Fact]
    public void PickupsAndChestsPayAndTheSpellsRaiseThem()
    {
        Start(s => s.PlayerLvL = 300);
        var coins = Player.Coins;
        WaitFor<TouchObjCoins>().gameObject.SendMessage("OnMouseDown");
        Run("wait 6");
        // The enemy's reward of 3, times the pickup's multiplier 2.
        Assert.Equal(coins + 6, Player.Coins);

        var chest = WaitFor<ChestBonus>();
        Run("press Spell0 UseSpell", "press Spell4 UseSpell");
        coins = Player.Coins;
        for (int i = 0; i < 9; i++) chest.OnMouseDown();
        Assert.DoesNotContain("ChestOpen", chest.Anim.Triggers);
        chest.OnMouseDown();
        Assert.Contains("ChestOpen", chest.Anim.Triggers);
        Run("wait 0.1", "hover", "wait 1");
        // The chest's 10 and twice that, then once more for the ad award and once for the gold spell.
        Assert.Equal(coins + 90, Player.Coins);
        Run("wait 4");
        Assert.False(chest);
    }

    [Fact]
    public void TheRewardChestClosesByItselfOrPaysTenTimesTheReward()
    {
        Start(s => s.NumMob = 9);
        Taps.Kill();
        Taps.Kill();
        Assert.Equal("ButtonRewardChest", Show("Windows"));
        Assert.Equal("Open the chest and get 200 coins", Find<UIManager>().TextRewardChestDescription.text);
        Run("wait 299");
        Assert.Equal("ButtonRewardChest", Show("Windows"));
        Run("wait 2");
        Assert.Equal("", Show("Windows"));

        Find<RewardChestInfo>().StartRewardChest();
        Run("press UIManager ActivWindowRewardChest true", "wait 6");
        Assert.Equal("WindowRewardChest, ButtonRewardChest", Show("Windows"));
        var coins = Player.Coins;
        Run("press RewardChestInfo OpenRewardChest", "wait 6");
        Assert.Equal(coins + 10 * Stats.TargetEnemyStats.RewardCoins, Player.Coins);
        Assert.Equal("", Show("Windows"));
    }

    [Fact]
    public void OptionsAreSavedAndMusicFollows()
    {
        Start();
        Assert.Equal("Music: off\n", Run("press UIManager SwitchingMusic false"));
        Run("press UIManager SwitchingMusic true");
        Assert.Equal("playing", Show("Music"));
        Run("press UIManager SwitchingEffects false", "press UIManager SwitchingVoices false", "press UIManager SwitchingMusic false", "quit");
        Start();
        var ui = Find<UIManager>();
        Assert.True(ui.EffectsOff.isOn && ui.VoicesOff.isOn && ui.MusicOff.isOn);
        Assert.False(ui.EffectsOn.isOn || ui.VoicesOn.isOn || ui.MusicOn.isOn);
        Assert.Equal("off", Show("Music"));
    }

    [Fact]
    public void SwitchingTheLanguageSavesItAndReloadsTheScene()
    {
        Start();
        var ui = Find<UIManager>();
        Run("lang 1");
        Assert.False(ui);
        Assert.Equal("Зона: 0 - 1", Show("CurrentNumEnemy"));
        Assert.Equal("Ru", Player.Language);
        ui = Find<UIManager>();
        Run("wait 1");
        Assert.True(ui);
        Run("lang 0", "quit");
        Start();
        Assert.Equal("Zone: 0 - 1", Show("CurrentNumEnemy"));
    }

    [Fact]
    public void OneWindowIsOpenAtATimeAndTheStatisticsShowEveryCounter()
    {
        Start();
        Run("press UIManager OpenWindowHeroes");
        Assert.Equal("Heroes", Show("Windows"));
        Run("press UIManager OpenWindowPet");
        Assert.Equal("Pets", Show("Windows"));
        Assert.Contains("CloseWindows", Find<UIManager>().WindowHeroes.Triggers);
        Run("press UIManager OpenWindowStatistics");
        Assert.Equal("Statistics", Show("Windows"));
        Run("tap");
        var show = Run("show");
        foreach (var counter in new[] { "DPS", "GeneralLevelHeroes", "DPC", "Touch", "CritChance", "GoldTotal", "Gold", "Spirit", "SpiritSpend", "KillsMonsters", "KillsBosses" })
        {
            Assert.Contains($"WindowStatistics/Stats{counter}: ", show);
            Assert.Contains($"WindowStatistics/StatisticsUpdate/Stats{counter}Value: ", show);
        }
        Assert.Contains("WindowStatistics/StatisticsUpdate/StatsTouchValue: 1", show);
    }
}
