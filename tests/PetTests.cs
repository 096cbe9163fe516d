/*
 * Checks that spending Spirit on a pet rank updates the counters, labels and player damage in the
 * same press, and that a restart rebuilds the same bonus from the save. A second case shows that
 * too little Spirit changes nothing. Start with an edit rewrites the save before the game loads,
 * so each case sets its starting state through that file.
 */
using Xunit;

public class PetTests : SceneTest
{
    [Fact]
    public void SpiritBuysARankWhoseBonusAppliesAtOnceAndOnEveryLoad()
    {
        // Three Spirit pays for two ranks: the first costs 1 (3 − 1 = 2 left), and the second
        // costs 2 (2 − 2 = 0 left), as the later asserts show.
        Start(s => { s.Spirit = 3; s.PlayerLvL = 100; });
        var damage = Player.Damage;
        var output = Run("press Pet0 RankUp");
        Assert.Contains("SpiritCounter: 2", output);
        Assert.Contains("WindowPet/Pet0/TextRank: Rank: 1", output);
        Assert.Contains("WindowPet/Pet0/TextBuff: +10% all damage", output);
        Assert.Contains("WindowPet/Pet0/TextCost: 2", output);
        Assert.Contains("WindowStatistics/StatisticsUpdate/StatsSpiritSpendValue: 1", output);
        Assert.True(Player.Damage > damage);
        // The DPC label must already show the raised damage in the game's number format, so the
        // bonus reached the screen without a reload.
        Assert.Contains("DPC: " + ClassOfStaticOperations.ConvertingNumber(Player.Damage), output);
        Run("press Pet0 RankUp", "quit");

        // With no edit, Start loads the save written by quit. Rank 2, the 20% multiplier, 0 Spirit
        // and 3 spent in total (1 + 2) must all come back from it.
        Start();
        Assert.Equal((2, 20f, 0, 3.0), (Stats.PetMass[0].Rank, Player.AllDamageMultiplier, Player.Spirit, Player.TotalSpiritSpend));
        Assert.Equal("+20% all damage", Show("WindowPet/Pet0/TextBuff"));
    }

    [Fact]
    public void TooLittleSpiritBuysNothing()
    {
        Start(s => s.Spirit = 1);
        // An empty output means the press changed no text on screen.
        Assert.Equal("", Run("press Pet1 RankUp"));
        Assert.Equal((0, 1, 0f), (Stats.PetMass[1].Rank, Player.Spirit, Player.GoldGainMultiplier));
    }
}
