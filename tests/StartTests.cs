/*
 * Checks what the first launch shows and what it saves, then loads a save edited by hand. It also
 * checks that the system language picks Russian text, and that a culture using a non-Gregorian
 * calendar still saves and restores a spell cooldown. Each case sets the language or the culture
 * before Start, overriding the English and invariant culture set in the constructor.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void FirstStartWritesDefaultsAndLaterStartLoadsThem()
    {
        Start();
        Assert.Equal("Zone: 0 - 1", Show("CurrentNumEnemy"));
        Assert.Equal("Enemies0/10", Show("CountEnemy"));
        Assert.Equal("0", Show("CoinsCounter"));
        Assert.Equal("0", Show("DPS"));
        Assert.Equal("10", Show("EnemyTextHP"));
        Assert.Equal("Ronin", Show("NameEnemy"));
        Assert.Equal("Autoclick", Show("WindowSpell/Spell1/TextName"));
        Assert.Equal("Taps", Show("WindowStatistics/StatsTouch"));
        // Quit writes the save read next. SavePath expects exactly one file in the folder.
        Run("quit");
        var save = JsonUtility.FromJson<PlayerStats.Save>(File.ReadAllText(SavePath));
        Assert.Equal(("EN", 1, 0, 1, 10, true), (save.Language, save.PlayerLvL, save.NumZone_1, save.NumZone_2, save.СriticalСhance, save.Music));

        Start(s => s.Coins = 50000);
        // 50000 coins are shown in short form as "50k".
        Assert.Equal("50k", Show("CoinsCounter"));
    }

    [Fact]
    public void RussianSystemStartsInRussian()
    {
        Application.systemLanguage = SystemLanguage.Russian;
        Start();
        Assert.Equal("Зона: 0 - 1", Show("CurrentNumEnemy"));
        Assert.Equal("Ронин", Show("NameEnemy"));
        // Index 1 of the language dropdown is the Russian entry.
        Assert.Equal(1, Find<UIManager>().Lang.value);
    }

    [Fact]
    public void ADeviceOnTheHijriCalendarStartsWithSpellsReady()
    {
        // The ar-SA culture uses the Um Al-Qura calendar by default, so any date text formatted or
        // parsed with the current culture follows that calendar.
        CultureInfo.CurrentCulture = new CultureInfo("ar-SA");
        Start(s => s.PlayerLvL = 50);
        Assert.False(Stats.usingSpells[1].IsCD);
        Run("press Spell1 UseSpell", "quit");
        Start();
        // The cooldown from the earlier run must come back, which shows that its stored time reads
        // back correctly under this culture.
        Assert.True(Stats.usingSpells[1].IsCD);
    }
}
