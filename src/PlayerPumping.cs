/*
 * Runs the hero panel, where the player spends coins to raise the hero's level. Awake copies
 * shared references from SceneManager, so Start can load the saved level and the localized labels.
 * Start then shows the level, damage per click and next cost, and lights the skill icons for level
 * thresholds already passed. A level-up spends coins, saves coins and level, refreshes the
 * counters and unlocks spells at those same thresholds.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PlayerPumping: MonoBehaviour {

	public int
		LvL;
	public string
		Name;
	public double
		Cost,
		StartCost,
		StartDPC;
	public float
		ScaleDamage;

	public Image 
		ImageHero;
	public Image[]
		IconSpells;
	public int[] 
		SkillsIdMass = new int[5];

	public string
		TextLvLLang,
		TextDPCLang;

	public Text
		TextLvL,
		TextName,
		TextDPC,
		TextCost,
		TextLvLButton;
	public Animator 
		Anim;
	public DescriptionSkills
		DescriptionSkills;
	public SceneManager
		SceneManager;

 	private SceneStats
		SceneStats;
	private PlayerStats
		PlayerStats;
	private UIManager
		UIManager;
	private XMLManager
		XMLManager;
	private Localization
		Localization;	

	void Awake () {
		// Runs in Awake so that PlayerStats, Localization and the other references are set before
		// this component's Start uses them.
		ConnectionScript();
	}
	void Start () {
		StartUpdateCharacteristics();
		UpdateCharacteristicsHero();
		// Thresholds 50 to 450 light icons 0 to 6, so IconSpells needs at least seven entries.
		if(LvL >= 50)
		UpdateSkills(0);
		if(LvL >= 100)
		UpdateSkills(1);
		if(LvL >= 200)
		UpdateSkills(2);
		if(LvL >= 300)
		UpdateSkills(3);
		if(LvL >= 350)
		UpdateSkills(4);
		if(LvL >= 400)
		UpdateSkills(5);
		if(LvL >= 450)
		UpdateSkills(6);
	}
	public void PlayerLvLUp(){
		// Equal coins are allowed, which leaves a balance of zero.
		if(PlayerStats.Coins -  Cost >= 0){
			// The level rises by the scene's step, which is not always 1, and Cost was priced for
			// that same step.
			LvL += SceneStats.CurrentScaleLvLUp;
			PlayerStats.Coins -= Cost;
			// Recomputes Damage and the next Cost before the coin and DPC counters are redrawn.
			UpdateCharacteristicsHero();
			PlayerStats.SaveCoins();
			UIManager.UpdateCoinsCounter();
			UIManager.UpdateDPC();
			PlayerStats.PlayerLvL = LvL;
			PlayerStats.SavePlayerLvL();
			Anim.SetTrigger("LvLUp");
			if(LvL >=50){
				// Spell indexes run one ahead of icon indexes. Every later level-up above 50 calls
				// this again.
				SceneStats.usingSpells[1].SpellIsAvailable();
				UpdateSkills(0);
			}
			if(LvL>=100){
				SceneStats.usingSpells[2].SpellIsAvailable();
				UpdateSkills(1);
			}
			if(LvL>=200){
				SceneStats.usingSpells[3].SpellIsAvailable();
				UpdateSkills(2);
			}
			if(LvL >= 300){
				SceneStats.usingSpells[4].SpellIsAvailable();
				UpdateSkills(3);
			}
			if(LvL >= 350){
				SceneStats.usingSpells[5].SpellIsAvailable();
				UpdateSkills(4);
			}
			if(LvL >= 400){
				SceneStats.usingSpells[6].SpellIsAvailable();
				UpdateSkills(5);
			}
			if(LvL >= 450){
				SceneStats.usingSpells[7].SpellIsAvailable();
				UpdateSkills(6);
			}
			
		}
	}
    public void UpdateCost(){
		// Example: StartCost 10, LvL 1, step 1 gives 10 × 1.07² ≈ 11.45, which is truncated to 11.
		Cost = Math.Truncate(StartCost*Math.Pow(1.07f,(LvL + SceneStats.CurrentScaleLvLUp)));
		TextCost.text = ClassOfStaticOperations.ConvertingNumber(Cost);
	}
	public void UpdateDPC(){
		// The multipliers are percentages added together, so 50 + 50 doubles the damage. With
		// ScaleDamage above zero, level 1 gives exactly StartDPC. The int cast drops fractions.
		PlayerStats.Damage = (int)((StartDPC + 15.677104f*Math.Pow(LvL-1,ScaleDamage))*(1 + (PlayerStats.ClickDamageMultiplier + PlayerStats.AllDamageMultiplier)/100f));
		TextDPC.text = ClassOfStaticOperations.ConvertingNumber(PlayerStats.Damage) + " " + TextDPCLang;
	}
	private void StartUpdateCharacteristics(){
		LvL = PlayerStats.PlayerLvL;
		Name = Localization.TakeTextLocalization("UI","PlayerName");
		TextLvLLang = Localization.TakeTextLocalization("UI","lvl");
        TextDPCLang = Localization.TakeTextLocalization("UI","dpc");
        TextLvLButton.text = Localization.TakeTextLocalization("UI","lvlButton");
	}
	public void UpdateCharacteristicsHero(){
		TextLvL.text = TextLvLLang + ": " + LvL.ToString();
		TextName.text = Name;
		UpdateDPC();
		UpdateCost();
	}
	public void ConnectionScript(){
		PlayerStats = SceneManager.PlayerStats;
		UIManager = SceneManager.UIManager;
		SceneStats = SceneManager.SceneStats;
		XMLManager = SceneManager.XMLManager;
		Localization = SceneManager.Localization;
	}
	public void UpdateSkills(int NumSkills){
		// Opaque white removes any tint on the icon.
		IconSpells[NumSkills].color = new Color32(255,255,255,255);
	}
	public void ButtonDescriptionSkills(){
		DescriptionSkills.gameObject.SetActive(true);
		DescriptionSkills.PlayerUpdateDescriptionSkills(Name,TextDPC.text,TextLvLLang + " " + LvL,ImageHero.sprite,LvL);
	}
	 
}
