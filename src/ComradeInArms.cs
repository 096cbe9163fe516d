/*
 * Implements a purchasable helper that deals its DPS to the current target enemy at a fixed
 * interval once its level is above zero. ConnectionScript must run first, because the other
 * methods use the managers it copies from SceneManager. LvLUp spends coins, raises the level by
 * the current step and unlocks skills at level thresholds. It then refreshes the shown DPS, the
 * next cost, the scene totals and the saved progress. Skill ids come from SkillsIdMass, where 0
 * marks an empty slot, and are looked up in the XML skill data for icons and effects.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class ComradeInArms : MonoBehaviour
{
    public int IdComrade;

    public int LvL;
    public string Name;
    public double DPS;
    public double Cost;

    public double StartCost;
    public double StartDPS;
    public float ScaleDamage;

    /// <summary>
    /// Holds one skill id per slot, matched by index to IconSpells and SpellObj; 0 means the slot
    /// has no skill.
    /// </summary>
    public int[] SkillsIdMass = new int[5];
    public GameObject[] SpellObj;

    public Image ImageHero;

    public Image[] IconSpells;

    public string TextLvLLang;
    public string TextDPSLang;

    /// <summary>
    /// StartSpead is the interval between attacks in seconds, and AttackSpead counts down to the
    /// next attack.
    /// </summary>
    private float StartSpead;
    private float AttackSpead;

    public float DamageMultiplier;

    public Text TextLvL;
    public Text TextName;
    public Text TextDPS;
    public Text TextCost;
    public Text TextLvLButton;
    public Animator Anim;

    public DescriptionSkills DescriptionSkills;
    public SceneManager SceneManager;
    private SceneStats SceneStats;
    private PlayerStats PlayerStats;
    private UIManager UIManager;
    private StatisticsUpdate StatisticsUpdate;
    private XMLManager XMLManager;

    public void ConnectionScript()
    {
        PlayerStats = SceneManager.PlayerStats;
        UIManager = SceneManager.UIManager;
        SceneStats = SceneManager.SceneStats;
        XMLManager = SceneManager.XMLManager;
        StatisticsUpdate = SceneManager.StatisticsUpdate;
    }
    private void Update()
    {
        // Comrades at level 0 never attack; after each attack the countdown restarts at the full
        // interval.
        if (LvL > 0)
        {
            if (AttackSpead <= 0)
            {
                ComradeAttack();
                AttackSpead = StartSpead;
            }
            else
            {
                AttackSpead -= Time.deltaTime;
            }
        }
    }

    public void ComradeAttack()
    {
        // While the DPS spell is active each hit deals double, so DPS 40 hits for 80.
        if (SceneStats.SpellIncreaseDPS)
        {
            SceneStats.TargetEnemyStats.TakeDamege(DPS*2);
        }
        else { SceneStats.TargetEnemyStats.TakeDamege(DPS); }
        
    }

    public void UpdateCost()
    {
        if (LvL==0)
        {
            Cost = StartCost;
            TextCost.text = ClassOfStaticOperations.ConvertingNumber(Cost);
        }
        else
        {
            // Cost is priced at the level the next purchase would reach: StartCost 100, LvL 1 and
            // a step of 1 give 100 × 1.07² = 114.49, truncated to 114.
            Cost = Math.Truncate((StartCost * Math.Pow((1.07f), (LvL + SceneStats.CurrentScaleLvLUp))));
            TextCost.text = ClassOfStaticOperations.ConvertingNumber(Cost);
        }
    }

    public void UpdateDPS()
    {
        // At level 0 only the label is set to zero, and the DPS field keeps whatever value it
        // held.
        if (LvL==0)
        {
            TextDPS.text = "0 "+ TextDPSLang;
        }
        else
        {
            // DPS grows from StartDPS by a power of (level − 1) and is then scaled by the summed
            // percentages of this comrade, all DPS and all damage. At level 1 with a positive
            // ScaleDamage the power term is 0, so StartDPS 10 with 50 percent in total gives 10 ×
            // 1.5 = 15.
            DPS = Math.Truncate((StartDPS + 15.677104f * Math.Pow((LvL - 1), ScaleDamage))*(1+(DamageMultiplier + PlayerStats.AllDPSMultiplier + PlayerStats.AllDamageMultiplier) / 100));
            TextDPS.text = (ClassOfStaticOperations.ConvertingNumber(DPS)) + " "+ TextDPSLang;
        }
    }

    public void UpdateCharacteristicsHero()
    {
        TextLvL.text = TextLvLLang + ": " + LvL.ToString();
        TextName.text = Name;
        UpdateDPS();
        UpdateCost();
    }
    public void UpdateAttackSpeed()
    {
        // AttackSpeedMultiplier is a percentage cut from a one-second interval, so 20 gives 0.8
        // seconds; the running countdown also restarts at the new value.
        StartSpead = 1f*(1-(PlayerStats.AttackSpeedMultiplier/100f));
        AttackSpead = StartSpead;
    }
    public void LvLUp()
    {
        // Cost must already hold this step's price from UpdateCost, and the purchase needs at
        // least that many coins.
        if (PlayerStats.Coins - Cost >= 0)
        {
            // The first purchase of a comrade reveals the next one in UIManager.ComradeUiMass,
            // unless this comrade is the last.
            if (LvL==0 && IdComrade<UIManager.ComradeUiMass.Length-1)
            {
                UIManager.ActivComrade(IdComrade + 1);
            }
            // Levels rise by the current step; a skill unlocks on the purchase that reaches or
            // passes 100, 200, 400, 600 or 1000.
            LvL += SceneStats.CurrentScaleLvLUp;

            // Example: level 95 with a step of 10 becomes 105, and 105 − 10 = 95 is below 100, so
            // slot 0 unlocks; the next purchase starts from 105 and does not unlock it again.
            if (LvL >= 100 && LvL - SceneStats.CurrentScaleLvLUp < 100 && SkillsIdMass[0] != 0)
            {
                UpdateSkills(SkillsIdMass[0], 0);
            }
            if (LvL >= 200 && LvL - SceneStats.CurrentScaleLvLUp < 200 && SkillsIdMass[1] != 0)
            {
                UpdateSkills(SkillsIdMass[1], 1);
            }
            if (LvL >= 400 && LvL - SceneStats.CurrentScaleLvLUp < 400 && SkillsIdMass[2] != 0)
            {
                UpdateSkills(SkillsIdMass[2], 2);
            }
            if (LvL >= 600 && LvL - SceneStats.CurrentScaleLvLUp < 600 && SkillsIdMass[3] != 0)
            {
                UpdateSkills(SkillsIdMass[3],3);
            }
            if (LvL >= 1000 && LvL - SceneStats.CurrentScaleLvLUp < 1000 && SkillsIdMass[4] != 0)
            {
                UpdateSkills(SkillsIdMass[4], 4);
            }
            // Coins are taken before UpdateCharacteristicsHero because that call recomputes Cost
            // for the next purchase; the skills above were applied first so their new multipliers
            // enter the refreshed DPS.
            PlayerStats.Coins -= Cost;
            UpdateCharacteristicsHero();
            PlayerStats.SaveCoins();
            UIManager.UpdateCoinsCounter();
            SceneStats.CalculationAllDPS();
            UIManager.UpdateDPS();
            PlayerStats.LvLComrade[IdComrade] = LvL;
            PlayerStats.SaveLvLComrade(IdComrade);
            UIManager.TotalComradLvL();
            Anim.SetTrigger("LvLUp");
        }
    }

    public void UpdateIconsSkills() {
        // Each icon comes from the element named SkillID_ plus the id inside each Skills element,
        // and its Icon text is a sprite name in the UI atlas.
        foreach (var XSkills in XMLManager.Skills.Elements("Skills"))
        {
            for (int i = 0; i < SkillsIdMass.Length; i++)
            {

                if (SkillsIdMass[i] != 0)
                {
                    foreach (var XSkill in XSkills.Elements("SkillID_" + SkillsIdMass[i]))
                    {
                        IconSpells[i].sprite = SceneManager.AtlasManager.TakeSprite("UI", XSkill.Element("Icon").Value);
                    }
                }
            }
        }
    }
    public void StartSpellMapping()
    {
        for (int i = 0; i < SkillsIdMass.Length; i++)
        {
            if (SkillsIdMass[i] == 0)
            {
                SpellObj[i].SetActive(false);
            }
        }
    }
    public void ButtonDescriptionSkills()
    {
        DescriptionSkills.gameObject.SetActive(true);
        DescriptionSkills.UpdateDescriptionSkills(SkillsIdMass, IconSpells, Name, TextDPSLang + " " + DPS, TextLvLLang + " " + LvL,ImageHero.sprite,LvL);
    }
    public void UpdateSkills(int IdSkills,int NumSkills) {

        // Opaque white shows the icon untinted, marking the slot as unlocked.
        IconSpells[NumSkills].color = new Color32(255, 255, 255, 255);

        foreach (var XSkills in XMLManager.Skills.Elements("Skills"))
        {
            foreach (var XSkill in XSkills.Elements("SkillID_" + IdSkills))
            {
                // The TypeSkill text must name a TypeSkill member, or Enum.Parse throws; a member
                // with no case here changes nothing.
                switch ((TypeSkillClass.TypeSkill)Enum.Parse(typeof(TypeSkillClass.TypeSkill), (string)XSkill.Element("TypeSkill")))
                {
                    case TypeSkillClass.TypeSkill.IncreaseHeroDPS:
                        // Each effect adds the element's Value, read as a float, to a percentage
                        // multiplier, so repeated unlocks stack.
                        DamageMultiplier += (float)(XSkill.Element("Value"));
                        break;
                    case TypeSkillClass.TypeSkill.IncreaseAllHeroesDPS:
                        PlayerStats.AllDPSMultiplier += (float)(XSkill.Element("Value"));
                        break;
                    case TypeSkillClass.TypeSkill.BossTimer:
                        PlayerStats.BossTimerMultiplier += (float)(XSkill.Element("Value"));
                        break;
                    case TypeSkillClass.TypeSkill.ClickDamage:
                        PlayerStats.ClickDamageMultiplier += (float)(XSkill.Element("Value"));
                        break;
                    case TypeSkillClass.TypeSkill.CriticalDamage:
                        PlayerStats.CriticalDamageMultiplier += (float)(XSkill.Element("Value"));
                        // A critical-damage change also refreshes the crit statistic on display.
                        StatisticsUpdate.UpdateStatsCritChanceValue();
                        break;
                    case TypeSkillClass.TypeSkill.GoldGain:
                        PlayerStats.GoldGainMultiplier += (float)(XSkill.Element("Value"));
                        break;
                    case TypeSkillClass.TypeSkill.AttackSpeed:
                        PlayerStats.AttackSpeedMultiplier += (float)(XSkill.Element("Value"));
                        break;
                    case TypeSkillClass.TypeSkill.AllDamage:
                        PlayerStats.AllDamageMultiplier += (float)(XSkill.Element("Value"));
                        break;
                    case TypeSkillClass.TypeSkill.DamageFromDPSMultiplier:
                        PlayerStats.DamageFromDPSMultiplier += (float)(XSkill.Element("Value"));                        
                        break;
                }
            }
        }


    }
}
