using UnityEngine;
using Xunit;

public class HeroTests : SceneTest
{
    [Fact]
    public void CoinsBuyPlayerLevelsThatUnlockSpells()
    {
        Start(s => { s.Coins = 200; s.PlayerLvL = 49; });
        Assert.False(Stats.usingSpells[1].IsAvailable);
        var damage = Player.Damage;
        var output = Run("press PlayerPumping PlayerLvLUp");
        Assert.Contains("WindowHeroes/PlayerPumping/TextLvL: Level: 50", output);
        Assert.True(Player.Damage > damage);
        Assert.Contains("DPC: " + ClassOfStaticOperations.ConvertingNumber(Player.Damage), output);
        Assert.True(Stats.usingSpells[1].IsAvailable);
        Assert.Equal(Color.White, Find<PlayerPumping>().IconSpells[0].color);

        Player.Coins = 1;
        Assert.Equal("", Run("press PlayerPumping PlayerLvLUp"));
        Assert.Equal(50, Player.PlayerLvL);

        Run("quit");
        Start(s => s.PlayerLvL = 300);
        Assert.Equal(3495372746, Find<PlayerPumping>().Cost);
    }

    [Fact]
    public void CompanionsAttackByThemselvesAndUnlockTheNext()
    {
        Start(s => s.Coins = 10);
        Assert.Null(Show("WindowHeroes/Comrade1/TextName"));
        var output = Run("press Comrade0 LvLUp");
        Assert.Contains("DPS: 2", output);
        Assert.Contains("CoinsCounter: 0", output);
        Assert.Equal("Archer", Show("WindowHeroes/Comrade1/TextName"));
        Run("wait 6");
        Assert.Equal("Enemies1/10", Show("CountEnemy"));
        Run("quit");
        Start();
        Assert.Equal("2 DPS", Show("WindowHeroes/Comrade0/TextDPS"));
    }

    [Fact]
    public void SkillsUnlockAtTheirLevelsAndApplyOnLoad()
    {
        Start(s => { s.Coins = 1e30; s.LvLComrade[1] = 595; });
        var archer = Stats.ComradeInArmsMass[1];
        // A step of 10 passes 600 without landing on it; the next purchase adds nothing again.
        Stats.CurrentScaleLvLUp = 10;
        Run("press Comrade1 LvLUp", "press Comrade1 LvLUp");
        // The archer's fourth skill, at level 600, is DamageFromDPSMultiplier 0.05; 100 to 400 gave
        // gold, attack speed and all damage on load.
        Assert.Equal(0.05f, Player.DamageFromDPSMultiplier, 3);
        Assert.Equal((20f, 10f, 15f), (Player.GoldGainMultiplier, Player.AttackSpeedMultiplier, Player.AllDamageMultiplier));
        Assert.Equal(Color.White, archer.IconSpells[3].color);
        Assert.NotEqual(Color.White, archer.IconSpells[4].color);
        Assert.False(archer.SpellObj[4].activeSelf);

        // The swordswoman's fifth skill is CriticalDamage, which the statistics show on load.
        Run("quit");
        Start(s => s.LvLComrade[0] = 1000);
        Assert.Equal(50f, Player.CriticalDamageMultiplier);
        Assert.Equal(0.05f, Player.DamageFromDPSMultiplier, 3);
    }

    [Fact]
    public void TheDescriptionWindowShowsSkillsAndLevels()
    {
        Start(s => { s.LvLComrade[1] = 250; s.PlayerLvL = 120; });
        var output = Run("press Comrade1 ButtonDescriptionSkills");
        Assert.Contains("WindowDescription", Show("Windows"));
        Assert.Contains("WindowDescription/TextName: Archer", output);
        Assert.Contains("WindowDescription/Skill0/TextSkillDescription: +20% gold", output);
        Assert.Contains("WindowDescription/Skill3/TextSkillLvL: Level: 600", output);
        Assert.DoesNotContain("WindowDescription/Skill4/", output);
        var window = Find<DescriptionSkills>();
        Assert.Equal(Color.White, window.IconSkills[1].color);
        Assert.NotEqual(Color.White, window.IconSkills[2].color);

        output = Run("press PlayerPumping ButtonDescriptionSkills");
        Assert.Contains("WindowDescription/TextName: Hero", output);
        Assert.Contains("WindowDescription/Skill6/TextSkillDescription: Rebirth", output);
        Assert.Contains("WindowDescription/Skill6/TextSkillLvL: Level: 450", output);
        Assert.Equal(Color.White, window.IconSkills[1].color);
        Assert.NotEqual(Color.White, window.IconSkills[2].color);

        Run("press UIManager WindowDescriptionActiv");
        Assert.DoesNotContain("WindowDescription", Show("Windows"));
    }
}

static class Color
{
    public static readonly Color32 White = new Color32(255, 255, 255, 255);
}
