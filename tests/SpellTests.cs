/*
 * Drives the seven spells through their active time and their cooldown, with "wait" moving game
 * time forward. It checks that labels, damage values, the autoclick and a saved cooldown follow
 * along. The player level in the save decides which spells can be used: with 450 all seven work,
 * with 50 the autoclick works, and with the default level it is locked.
 */
using Xunit;

public class SpellTests : SceneTest
{
    /// <summary>
    /// Reflection reads a SceneStats field named after the spell's type, so each TypeSpell value
    /// used here must match a public bool field.
    /// </summary>
    static bool Active(UsingSpell spell) => (bool)typeof(SceneStats).GetField(spell.TypeSpell.ToString()).GetValue(Stats);

    [Fact]
    public void EachSpellRunsItsTimeThenCoolsDown()
    {
        Start(s => s.PlayerLvL = 450);
        Assert.Equal("Duration: 1m0s", Show("WindowSpell/Spell0/TextTimerBuff"));
        for (int i = 0; i < 7; i++)
        {
            var spell = Stats.usingSpells[i];
            var output = Run("press Spell" + i + " UseSpell");
            Assert.True(Active(spell), spell.TypeSpell.ToString());
            Assert.True(spell.IsCD);
            Assert.Contains($"WindowSpell/Spell{i}/TextCDTimerBuff: Cooldown remaining: ", output);
            Assert.Contains($"WindowSpell/Spell{i}/TextTimerBuff: Time remaining: ", output);
        }
        // No comrade is hired, so DPS is 0 and doubling it still gives 0. DPC, in contrast, shows
        // twice the base damage while the buffs run.
        Assert.Equal("0", Show("DPS"));
        Assert.Equal(ClassOfStaticOperations.ConvertingNumber(Player.Damage * 2), Show("DPC"));
        // 61 seconds outlasts the one-minute duration shown earlier, so the buffs end and DPC
        // falls back to the base damage.
        Run("wait 61");
        Assert.Equal(ClassOfStaticOperations.ConvertingNumber(Player.Damage), Show("DPC"));
        Assert.Equal("Duration: 30s", Show("WindowSpell/Spell6/TextTimerBuff"));
        foreach (var spell in Stats.usingSpells[..7])
        {
            Assert.False(Active(spell), spell.TypeSpell.ToString());
            Assert.True(spell.IsCD);
        }
        // Spell1 cools down for 10 minutes. After 61 seconds, 600 − 61 = 539 s remain, which is
        // 8m59s, so the text starts with "8m".
        Assert.Contains("Cooldown remaining: 8m", Show("WindowSpell/Spell1/TextCDTimerBuff"));
        // 61 + 540 = 601 seconds passes the 600-second cooldown, so every spell in the list is
        // ready again.
        Run("wait 540");
        Assert.All(Stats.usingSpells, spell => Assert.False(spell.IsCD));
        Assert.Equal("Cooldown: 10m0s", Show("WindowSpell/Spell1/TextCDTimerBuff"));
    }

    [Fact]
    public void TheAutoclickTapsByItself()
    {
        Start(s => s.PlayerLvL = 50);
        Run("press Spell1 UseSpell", "wait 1");
        // No "tap" command runs here, so every counted touch comes from the autoclick.
        Assert.InRange(Player.TotalTouch, 5, 10);
    }

    [Fact]
    public void TheDpsSpellShowsAndDealsDouble()
    {
        Start(s => { s.PlayerLvL = 100; s.Coins = 10; });
        Run("press Comrade0 LvLUp");
        // One level of Comrade0 gives a DPS of 2, which the spell doubles to 4. Only the text
        // before the first spell label is compared.
        Assert.Equal("DPS: 4\n", Run("press Spell2 UseSpell").Split("WindowSpell")[0]);
        Assert.Equal("10", Show("EnemyTextHP"));
        Run("wait 1.1");
        // One damage tick of 4 takes the enemy from 10 HP to 6.
        Assert.Equal("6", Show("EnemyTextHP"));
    }

    [Fact]
    public void ACooldownSurvivesARestart()
    {
        Start(s => s.PlayerLvL = 50);
        Run("press Spell1 UseSpell", "quit");
        Start();
        Assert.True(Stats.usingSpells[1].IsCD);
        // The cooldown is restored close to its full 600 seconds rather than reset.
        Assert.InRange(Stats.usingSpells[1].CurrentCDTimer, 590, 600);
        // Only the cooldown comes back after the restart; the autoclick effect itself does not
        // resume.
        Assert.False(Stats.SpellAutoclicking);
    }

    [Fact]
    public void ALockedSpellDoesNothing()
    {
        Start();
        Assert.Equal("", Run("press Spell1 UseSpell"));
        Assert.False(Stats.usingSpells[1].IsCD);
        Assert.False(Stats.SpellAutoclicking);
    }
}
