/*
 * Drives the on-screen interface. It fills counters, damage figures and localized labels from
 * PlayerStats, SceneStats and the Localization lookup, and passes formatted values on to
 * StatisticsUpdate. Start caches the enemies prefix and runs StateUpdateUI once, so the references
 * used there must already be set, either in the inspector or by StartConecting. Opening one of the
 * four animated panels first closes every other open one, and the bool flags record which panel is
 * open. Switching language saves the choice, reloads the localization XML and reloads the active
 * scene, so Start relabels the UI.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class UIManager : Singleton<UIManager> 
{
    [SerializeField]
    public Text CoinsCounter, SpiritCounter, CurrentNumEnemy, CountEnemy, NameEnemy, TimerBoss, DPS, DPC, TextCurrentScaleLvLUp,
    StatsDPS, StatsGeneralLevelHeroes, StatsDPC, StatsTouch, StatsCritChance, StatsGoldTotal, StatsGold, StatsSpirit, StatsSpiritSpend,
    StatsKillsMonsters, StatsKillsBosses, TextRevard, TextAD, TextButtonAdYes, TextButtonAdNo, TextButtonYes, TextButtonNo, TextZone,
    TextWindowRebirthName, TextWindowRebirthDescription, TextBackLocation, TextBattleBoss, TextOptions, TextVoices, TextEffects, TextMusic,
    TextLanguage, TextRewardChestDescription, TextRewardChestName;
    public Button BackLocation, BattleBoss;
    public GameObject Timer;
    public Animator WindowHeroes, WindowPet, WindowSpell, WindowStatistics;
    public bool WindowHeroesOpen, WindowPetOpen, WindowSpellOpen, WindowStatisticsOpen;
    public GameObject WindowOptions, WindowDescription, WindowCountingCoinsIdleTime, WindowRestart, WindowRewardChest, ButtonRewardChest;
    public GameObject[] ComradeUiMass;
    [SerializeField]
    PlayerStats PlayerStats;    
    [SerializeField]
    SceneStats SceneStats;
    [SerializeField]
    Localization Localization;
    [SerializeField]
    XMLManager XMLManager;
    [SerializeField]
    StatisticsUpdate StatisticsUpdate;
    public SceneManager SceneManager;
    public Toggle VoicesOn, VoicesOff, EffectsOn, EffectsOff, MusicOn, MusicOff;
    public Dropdown Lang;
    /// <summary>
    /// Localized prefix for the enemy counter, cached once in Start and put in front of the count
    /// by UpdateNumZoneAndMob.
    /// </summary>
    string Enemies;

    private void Start()
    {
        Enemies = SceneManager.Localization.TakeTextLocalization("UI", "Enemies");
        StateUpdateUI();
    }

    /// <summary>
    /// Replaces any inspector-set references with the ones SceneManager holds; StateUpdateUI in
    /// Start needs them, so when the inspector leaves them empty this must run first.
    /// </summary>
    public void StartConecting() 
    {
        PlayerStats = SceneManager.PlayerStats;
        SceneStats = SceneManager.SceneStats;
        Localization = SceneManager.Localization;
        XMLManager = SceneManager.XMLManager;
        StatisticsUpdate = SceneManager.StatisticsUpdate;
    } 

    void StateUpdateUI() // обновляем интерфейс опираясь на текуще состояние
    {
        UpdateCoinsCounter();
        UpdateSpiritCounter();
        UpdateDPS();
        UpdateDPC();
        StartUpdateOptions();
        UpdateCountingCoinsIdleTime();
        StartUpdateDropdownLang();
        UpdateStatsWindow();
        TotalComradLvL();
        UpdateNumZoneAndMob();
    }
    public void UpdateEnemyName(string name) 
    {
        // Uses name as a key in the EnemyName section, through the Localization singleton rather
        // than the SceneManager reference.
        NameEnemy.text =Singleton<Localization>.instance.TakeTextLocalization("EnemyName", name);
    }
    public void UpdateCoinsCounter() // обновление текстового поля количества золота
    { 
        // The formatted text, not the raw number, goes to the statistics window, so both places
        // show the same abbreviation.
        CoinsCounter.text = ClassOfStaticOperations.ConvertingNumber(PlayerStats.Coins);
        StatisticsUpdate.UpdateStatsGoldValue(CoinsCounter.text);
    }
    public void UpdateSpiritCounter() 
    {
        SpiritCounter.text = ClassOfStaticOperations.ConvertingNumber(PlayerStats.Spirit);
    }
    public void UpdateDPS() 
    {
        // While the DPS spell is active the shown value is doubled, e.g. TotalDPS 150 shows as
        // 300; the stat itself is not changed here.
        if (SceneStats.SpellIncreaseDPS) { DPS.text = ClassOfStaticOperations.ConvertingNumber(PlayerStats.TotalDPS * 2);} else { DPS.text = ClassOfStaticOperations.ConvertingNumber(PlayerStats.TotalDPS); }
        StatisticsUpdate.UpdateStatsDPSValue(DPS.text);
    }
    public void UpdateDPC() 
    {
        // Click damage is Damage plus TotalDPS scaled by DamageFromDPSMultiplier, doubled by the
        // DPC spell: Damage 10, TotalDPS 100 and multiplier 2 give 210, or 420 with the spell.
        if (SceneStats.SpellIncreaseDPC) { DPC.text = ClassOfStaticOperations.ConvertingNumber((PlayerStats.Damage + (PlayerStats.TotalDPS * PlayerStats.DamageFromDPSMultiplier)) * 2); } else { DPC.text = ClassOfStaticOperations.ConvertingNumber(PlayerStats.Damage + (PlayerStats.TotalDPS * PlayerStats.DamageFromDPSMultiplier)); }
        StatisticsUpdate.UpdateStatsDPCValue(DPC.text);
    }

    /// <summary>
    /// Leaves boss mode: hides the BackLocation and BattleBoss buttons and the timer, and shows the
    /// zone counter again.
    /// </summary>
    public void BossDead()
    {
        BackLocation.gameObject.SetActive(false);
        BattleBoss.gameObject.SetActive(false);
        Timer.SetActive(false);
        
        CurrentNumEnemy.gameObject.SetActive(true);
    }

    public void UpdateNumZoneAndMob() 
    {
        // With NumZone_1 3, NumZone_2 2 and NumMob 4 this gives the zone label plus ': 3 - 2', and
        // the enemies prefix plus '4/10'; the ten is fixed here.
        CurrentNumEnemy.text = SceneManager.Localization.TakeTextLocalization("UI","Zone")+": "+ PlayerStats.NumZone_1+" - "+PlayerStats.NumZone_2;
        CountEnemy.text = Enemies + PlayerStats.NumMob + "/10";
    }
    public void UpdateTimerBoss(float Time)
    {
        // Rounds to one decimal: 12.46 becomes 12.5, and 7.04 becomes 7 because a whole double
        // prints with no decimal part; the separator follows the current culture.
        TimerBoss.text = Math.Round(Time,1).ToString();
    }
    public void OpenWindowHeroes() {
        // Does nothing if the panel is already open; otherwise it closes any other open panel,
        // then triggers this one and sets its flag. The Pet, Statistics and Spell openers follow
        // the same pattern.
        if(!WindowHeroesOpen){
        CloseAllWindows();
        WindowHeroes.SetTrigger("OpenWindows");
        WindowHeroesOpen = true;}
    }
    public void CloseWindowHeroes() {
       // Sends the close trigger even when the panel is already closed, then clears the flag.
       WindowHeroes.SetTrigger("CloseWindows");
       WindowHeroesOpen = false;
    }
    public void OpenWindowPet() {
        if(!WindowPetOpen){
        CloseAllWindows();
        WindowPet.SetTrigger("OpenWindows");
        WindowPetOpen = true;}
    }
    public void CloseWindowPet() {
       WindowPet.SetTrigger("CloseWindows");
       WindowPetOpen = false;
    }
    public void OpenWindowStatistics() {
        if(!WindowStatisticsOpen){
        CloseAllWindows();
        WindowStatistics.SetTrigger("OpenWindows");
        WindowStatisticsOpen = true;}
    }
    public void CloseWindowStatistics() {
       WindowStatistics.SetTrigger("CloseWindows");
       WindowStatisticsOpen = false;
    }
    public void CloseAllWindows() //закрывает все окна
    {
        // Only panels flagged open get a close trigger, so a closed Animator gets no extra trigger
        // from here.
        if(WindowHeroesOpen){ WindowHeroes.SetTrigger("CloseWindows"); WindowHeroesOpen = false;}
        if(WindowPetOpen) { WindowPet.SetTrigger("CloseWindows"); WindowPetOpen = false;}
        if(WindowSpellOpen) { WindowSpell.SetTrigger("CloseWindows"); WindowSpellOpen = false;}
        if(WindowStatisticsOpen) { WindowStatistics.SetTrigger("CloseWindows"); WindowStatisticsOpen = false;}
    }
    /// <summary>
    /// Shows the comrade UI at index Num; an index outside ComradeUiMass throws.
    /// </summary>
    public void ActivComrade(int Num) {ComradeUiMass[Num].SetActive(true);} //активация второстепенных персонажей
    public void OpenWindowSpell() 
    {
        if(!WindowSpellOpen){
        CloseAllWindows();
        WindowSpell.SetTrigger("OpenWindows");
        WindowSpellOpen = true;}   
    }
    public void CloseWindowSpell() {
        WindowSpell.SetTrigger("CloseWindows");
        WindowSpellOpen = false;
    }
    public void WindowOptionsActiv(bool value) {WindowOptions.SetActive(value);}
    public void SwitchingEffects(bool value) {PlayerStats.SaveEffects(value);}
    /// <summary>
    /// Saves the music choice and turns background audio on or off right away; effects and voices
    /// are only saved.
    /// </summary>
    public void SwitchingMusic(bool value) {PlayerStats.SaveMusic(value); SceneManager.BackgroundAudio.BackgroundAudioActiv(value);}
    public void SwitchingVoices(bool value) {PlayerStats.SaveVoices(value);}
    /// <summary>
    /// Only hides the description window; it never shows it.
    /// </summary>
    public void WindowDescriptionActiv(){ WindowDescription.SetActive(false); }
    public void WindowCountingCoinsIdleTimeActiv(bool Activ) {
    if(Activ){WindowCountingCoinsIdleTime.SetActive(true);
    }else{WindowCountingCoinsIdleTime.SetActive(false);}
    }
    void StartUpdateOptions()
    {
        // For each setting, turns on the matching On or Off toggle from the saved flag; the
        // opposite toggle is not changed here.
        if(PlayerStats.Effects){ EffectsOn.isOn = true; }else{ EffectsOff.isOn = true; }
        if(PlayerStats.Music){ MusicOn.isOn = true; }else { MusicOff.isOn = true; }
        if(PlayerStats.Voices){ VoicesOn.isOn = true; }else{ VoicesOff.isOn = true; }
    }
    public void UpdateWindowRewardChestText(string text) 
    {
        string newText = SceneManager.Localization.TakeTextLocalization("UI","TextRewardChestInfo");
        // Every '%' in the localized template is replaced by text, e.g. a template 'Found %' with
        // '5K' gives 'Found 5K'.
        TextRewardChestDescription.text =newText.Replace("%",text);
    }

    public void ActivWindowRewardChest(bool Activ) 
    {
        // Hiding the window also hides the chest button; showing it leaves the button as it is.
        if(Activ){ WindowRewardChest.SetActive(true); 
        }else { WindowRewardChest.SetActive(false); ActivButtonRewardChest(false); }
    }
    public void ActivButtonRewardChest(bool Activ) 
    {
        if(Activ){ ButtonRewardChest.SetActive(true);
        }else {ButtonRewardChest.SetActive(false);}
        
    }
    public void UpdateCountingCoinsIdleTime() 
    {
        // Sets only the fixed captions; the overload that takes a string also shows the window and
        // fills in the reward.
        TextAD.text = SceneManager.Localization.TakeTextLocalization("UI","TextAD");
        TextButtonAdYes.text = SceneManager.Localization.TakeTextLocalization("UI","TextButtonYes");
        TextButtonAdNo.text = SceneManager.Localization.TakeTextLocalization("UI","TextButtonNo");
    }
    public void UpdateStatsWindow() 
    {
        // Sets captions from the UI section for the statistics window and for the rebirth, options
        // and reward chest panels.
        StatsDPS.text = SceneManager.Localization.TakeTextLocalization("UI","StatsDPS");
        StatsGeneralLevelHeroes.text = SceneManager.Localization.TakeTextLocalization("UI","StatsGeneralLevelHeroes");
        StatsDPC.text = SceneManager.Localization.TakeTextLocalization("UI","StatsDPC");
        StatsTouch.text = SceneManager.Localization.TakeTextLocalization("UI","StatsTouch");
        StatsCritChance.text = SceneManager.Localization.TakeTextLocalization("UI","StatsCritChance");
        StatsGoldTotal.text = SceneManager.Localization.TakeTextLocalization("UI","StatsGoldTotal");
        StatsGold.text = SceneManager.Localization.TakeTextLocalization("UI","StatsGold");
        StatsSpirit.text = SceneManager.Localization.TakeTextLocalization("UI","StatsSpirit");
        StatsSpiritSpend.text = SceneManager.Localization.TakeTextLocalization("UI","StatsSpiritSpend");
        StatsKillsMonsters.text = SceneManager.Localization.TakeTextLocalization("UI","StatsKillsMonsters");
        StatsKillsBosses.text = SceneManager.Localization.TakeTextLocalization("UI","StatsKillsBosses");
        TextButtonYes.text = SceneManager.Localization.TakeTextLocalization("UI","TextButtonYes");
        TextButtonNo.text = SceneManager.Localization.TakeTextLocalization("UI","TextButtonNo");
        TextWindowRebirthName.text = SceneManager.Localization.TakeTextLocalization("UI","Rebirth");
        TextBackLocation.text = SceneManager.Localization.TakeTextLocalization("UI","BackLocation");
        TextBattleBoss.text = SceneManager.Localization.TakeTextLocalization("UI","BattleBoss");
        TextOptions.text = SceneManager.Localization.TakeTextLocalization("UI","Options");
        TextVoices.text = SceneManager.Localization.TakeTextLocalization("UI","Voices");
        TextEffects.text = SceneManager.Localization.TakeTextLocalization("UI","Effects");
        TextMusic.text = SceneManager.Localization.TakeTextLocalization("UI","Music");
        TextLanguage.text = SceneManager.Localization.TakeTextLocalization("UI","Language");
        TextRewardChestName.text = SceneManager.Localization.TakeTextLocalization("UI","TextRewardChestName");
    }
    public void UpdateCountingCoinsIdleTime(string text) 
    {
        // Shows the idle-coins window and puts text in place of every '%' in the reward template.
        WindowCountingCoinsIdleTimeActiv(true);
        string newText = SceneManager.Localization.TakeTextLocalization("UI","TextRevard");
        TextRevard.text =newText.Replace("%",text);
    }
    void StartUpdateDropdownLang() 
    {
        // Mutes the first persistent onValueChanged listener while Lang.value is set from the
        // save, so loading does not count as a user pick, then restores it as RuntimeOnly. A code
        // other than EN or Ru leaves the dropdown as it was.
        Lang.onValueChanged.SetPersistentListenerState(0,UnityEngine.Events.UnityEventCallState.Off);
        switch (PlayerStats.Language)
        {
            case "EN":
                Lang.value = 0;
                break;
            case "Ru":
                Lang.value = 1;
                break;        
        }
        Lang.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
    }
    public void SwitchLanguage() 
    {
        string newLang = string.Empty;
        // Index 0 maps to EN and 1 to Ru, matching StartUpdateDropdownLang.
        switch (Lang.value)
        {
            case 0:
                newLang = "EN";
                break;
            case 1:
                newLang = "Ru";
                break;
        } 
        // Saves the language and the session time, reloads the localization XML for the new code,
        // then reloads the active scene so Start relabels the UI.
        PlayerStats.Language = newLang;
        PlayerStats.SaveLanguage();
        PlayerStats.SaveDateLastSession();
        XMLManager.SwitchLanguage();
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
    public void TotalComradLvL() {
       // Sums the comrade levels, e.g. 5, 0 and 12 give 17, and an empty array gives 0; the total
       // is stored in PlayerStats, then the statistics entry is refreshed.
       int CurrentLvL = 0; 
       for (int i = 0; i < PlayerStats.LvLComrade.Length; i++) 
       {
        CurrentLvL = CurrentLvL + PlayerStats.LvLComrade[i];
       }
       PlayerStats.TotalComradLvL = CurrentLvL; 
       StatisticsUpdate.UpdateStatsGeneralLevelHeroesValue();
    }
    public void OpenRestartWindow()
    {
        WindowRestart.SetActive(true);
        // The rebirth description shows the CalculationSpirits result in place of each '%'.
        TextWindowRebirthDescription.text = (SceneManager.Localization.TakeTextLocalization("UI","RebirthDescription")).Replace("%",PlayerStats.CalculationSpirits().ToString());     
    }
    public void RestartGame()
    {
        PlayerStats.RestartCreateSave();
    }
    public void OpenPrivacyPolicy()
    {
        Application.OpenURL("https://unity3d.com/ru/legal/privacy-policy");
    }
}
