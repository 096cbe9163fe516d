/*
 * Runs one spell button. It gates the spell by player level, applies its effect to SceneStats or
 * the UI, and tracks two timers: an active duration and a cooldown. Start caches the shared
 * references from SceneManager. While IsCD is set, Update counts the cooldown down each frame and
 * refreshes the darkening overlay and the timer texts. UseSpell starts both timers and saves when
 * the cooldown began, and StartCheckingTheTimer later rebuilds the remaining cooldown from that
 * saved time. CheckingTimer takes one frame off the active time per call and reports whether it is
 * still running.
 */
using static TypeSpellClass;
using UnityEngine;
using UnityEngine.UI;
using System;

public class UsingSpell : MonoBehaviour
{
    public int IdSpell, NecessaryLevel;
    public float TimerActiv;
    public float CurrentTimerActiv;
    public float StartCDTimer;
    public float CurrentCDTimer;
    public DateTime TimerStartCD;
    public GameObject ImageSpellLock;
    public Image ImageSpell;
    public Image ImageBlock;
    public Image ImageBlackoutSkills;
    public Text TextDescription;
    public Text TextName;
    public Text TextTimerBuff;
    public Text TextCDTimerBuff;
    public Text TextBlockingSkill;
    public TypeSpell TypeSpell;
    public string Duration;
    public string TimeRemaining;
    public string Cooldown;
    public string CooldownRemaining;
    public bool IsCD;
    public bool IsAvailable;
    public SceneManager SceneManager;
    private SceneStats SceneStats;
    private PlayerStats PlayerStats;
    private XMLManager XMLManager;
    private UIManager UIManager;
    private ADS ADS;

    void Start()
    {   
        PlayerStats = SceneManager.PlayerStats;
        SceneStats = SceneManager.SceneStats;
        XMLManager = SceneManager.XMLManager;
        UIManager = SceneManager.UIManager;
        ADS = SceneManager.ADS;
	ImageBlackoutSkills.fillAmount = 0f;
    }
    void Update()
    {
        if(IsCD){UpdateCDTimer();}
    }
    void UpdateCDTimer()
    {
        CurrentCDTimer -= Time.deltaTime;
        // The overlay fill is the share of the cooldown still left: StartCDTimer 60 with 15 left
        // gives 0.25.
        ImageBlackoutSkills.fillAmount = Mathf.Clamp(CurrentCDTimer/StartCDTimer, 0f, 1f);
        // On expiry the timer is reset to full and IsCD is cleared before the texts update, so the
        // last frame shows the full cooldown label.
        if(CurrentCDTimer<=0){
            IsCD = false; 
            CurrentCDTimer = StartCDTimer;
            ImageBlackoutSkills.fillAmount = 0f;
        }
        UpdateCDTimerText();
        UpdateTimerActivText();
    }
    public void UpdateTimerActivText() {
        // Shows the full duration when no buff is running, otherwise the time left; in this class
        // it is refreshed only from UpdateCDTimer.
        if(CurrentTimerActiv <=0) { TextTimerBuff.text = Duration + ClassOfStaticOperations.ConvertingTimer(TimerActiv);
        }else {
            TextTimerBuff.text = TimeRemaining + ClassOfStaticOperations.ConvertingTimer(CurrentTimerActiv);
        }
    }
    public void UpdateCDTimerText() {
        if(!IsCD) {
        TextCDTimerBuff.text = Cooldown + ClassOfStaticOperations.ConvertingTimer(StartCDTimer);
        } else{
        TextCDTimerBuff.text = CooldownRemaining + ClassOfStaticOperations.ConvertingTimer(CurrentCDTimer);
        }
    }
    public bool CheckingTimer() 
    {
        bool returnBool = true;
        // Each call takes away one frame's time, so for real-time counting it must be called once
        // per frame; it returns false once the active time reaches zero.
        CurrentTimerActiv = CurrentTimerActiv - Time.deltaTime;
        if (CurrentTimerActiv <= 0) { returnBool = false; }
        return returnBool;
    }
    public void SpellIsAvailable()
    {
        // The level check is inclusive: NecessaryLevel 10 unlocks at PlayerLvL 10. It swaps the
        // lock image and blocking text with the description and timer texts.
        if(PlayerStats.PlayerLvL >= NecessaryLevel) {IsAvailable = true;
        ImageBlock.gameObject.SetActive(false); TextDescription.gameObject.SetActive(true); 
        TextTimerBuff.gameObject.SetActive(true);TextCDTimerBuff.gameObject.SetActive(true); TextBlockingSkill.gameObject.SetActive(false);}
        else {IsAvailable = false; ImageBlock.gameObject.SetActive(true); TextDescription.gameObject.SetActive(false);
        TextTimerBuff.gameObject.SetActive(false); TextCDTimerBuff.gameObject.SetActive(false);TextBlockingSkill.gameObject.SetActive(true);}
    }
    public void UseSpell() 
    {
        if(!IsCD && IsAvailable){

        switch (TypeSpell) 
        {
            case TypeSpell.advertisingAward:
                // The cooldown starts whatever the ad call returns; the result is only logged.
                if (ADS.ShowREWARDEDVIDEO()) { Debug.Log(true); }
                IsCD = true;
            break;
            case TypeSpell.SpellAutoclicking:
                SceneStats.SpellAutoclicking = true;
                SceneStats.CountAutoclicking = 300;  
                break;
            case TypeSpell.SpellAdditionalGold:
                SceneStats.SpellAdditionalGold = true;              
            break;
            case TypeSpell.SpellIncreaseDPS:
                SceneStats.SpellIncreaseDPS = true;
                UIManager.UpdateDPS();                
            break;
            case TypeSpell.SpellIncreaseDPC:
                SceneStats.SpellIncreaseDPC = true;               
                UIManager.UpdateDPC();
            break;
            case TypeSpell.SpellIncreasedChanceCriticalStrike:
                SceneStats.SpellIncreasedChanceCriticalStrike = true;                
            break;
            case TypeSpell.SpellCoinsPerClick:
                SceneStats.SpellCoinsPerClick = true;               
            break;
            case TypeSpell.SpellRestart:
                UIManager.OpenRestartWindow();
                UIManager.CloseWindowSpell();
            break;
            default: break;
        }
        // Every spell type, including SpellRestart and unmatched ones, enters cooldown;
        // advertisingAward already set it above.
        if(TypeSpell != TypeSpell.advertisingAward) {IsCD = true;} 
        CurrentCDTimer = StartCDTimer; 
        CurrentTimerActiv = TimerActiv; 
        // Both timers restart at full, and the cooldown start is saved per type for
        // StartCheckingTheTimer to read back.
        PlayerStats.SaveCDSpells(TypeSpell);
        }
    }
    public void StartCheckingTheTimer() 
    {
        switch (TypeSpell) 
        {
            // advertisingAward, SpellRestart and unmatched types keep TimerStartCD as it is; if it
            // was never assigned it is DateTime.MinValue, so IsCD comes out false.
            case TypeSpell.advertisingAward:   break;
            case TypeSpell.SpellAutoclicking:   
                    TimerStartCD = PlayerStats.TimerStertSpellAutoclicking;
                    break;
            case TypeSpell.SpellAdditionalGold: 
                    TimerStartCD = PlayerStats.TimerStertSpellAdditionalGold;
            break;
            case TypeSpell.SpellIncreaseDPS:
                TimerStartCD = PlayerStats.TimerStertSpellIncreaseDPS;                
            break;
            case TypeSpell.SpellIncreaseDPC:
                TimerStartCD = PlayerStats.TimerStertSpellIncreaseDPC;                
            break;
            case TypeSpell.SpellIncreasedChanceCriticalStrike:
                TimerStartCD = PlayerStats.TimerStertSpellIncreasedChanceCriticalStrike;                
            break;
            case TypeSpell.SpellCoinsPerClick:
                TimerStartCD = PlayerStats.TimerStertSpellCoinsPerClick;                
            break;
            case TypeSpell.SpellRestart: break;
            default: break;
        }
        // The remaining cooldown comes from the saved start: a start 240 s ago with StartCDTimer
        // 600 gives IsCD true and CurrentCDTimer 360.
        IsCD = TimerStartCD.AddSeconds(StartCDTimer) > DateTime.Now ; 
        if(IsCD) { CurrentCDTimer =(float)TimerStartCD.AddSeconds(StartCDTimer).Subtract(DateTime.Now).TotalSeconds;}
    }
}
