using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A pet bought with spirit: each rank adds StartValue once to the bonus that its TypeSkill in
/// Pet.xml names, and the ranks survive a rebirth.
/// </summary>
public class Pet : MonoBehaviour
{
    public int IdPet;
    public int Rank;
    public string Name;
    public int Cost;
    public int StartCost;
    public int StartValue;

    public Image ImagePet;

    public string TextBuffLang;
    public string TextRankLang;

    public Text TextName;
    public Text TextRank;
    public Text TextBuff;
    public Text TextCost;

    public SceneManager SceneManager;
    private SceneStats SceneStats;
    private PlayerStats PlayerStats;
    private UIManager UIManager;
    private StatisticsUpdate StatisticsUpdate;
    private XMLManager XMLManager;

    void Awake()
    {
        // SceneStats.Start uses the pet before any Start of its own.
        ConnectionScript();
    }
    public void ConnectionScript()
    {
        PlayerStats = SceneManager.PlayerStats;
        UIManager = SceneManager.UIManager;
        SceneStats = SceneManager.SceneStats;
        XMLManager = SceneManager.XMLManager;
        StatisticsUpdate = SceneManager.StatisticsUpdate;
    }

    public void UpdateCharacterPet()
    {
        // The next rank costs StartCost times the rank it reaches.
        Cost = StartCost * (Rank + 1);
        TextName.text = Name;
        TextRank.text = TextRankLang + ": " + Rank;
        TextBuff.text = "+" + StartValue * Rank + "% " + TextBuffLang;
        TextCost.text = ClassOfStaticOperations.ConvertingNumber(Cost);
    }

    public void RankUp()
    {
        if (PlayerStats.Spirit - Cost >= 0)
        {
            PlayerStats.Spirit -= Cost;
            PlayerStats.TotalSpiritSpend += Cost;
            PlayerStats.SaveSpirit();
            PlayerStats.SaveTotalSpiritSpend();
            Rank++;
            PlayerStats.LvLPets[IdPet] = Rank;
            PlayerStats.SaveRankPet(IdPet);
            UpdateSkillsPet();
            UpdateCharacterPet();
            UIManager.UpdateSpiritCounter();
            StatisticsUpdate.UpdateStatsSpiritValue();
            StatisticsUpdate.UpdateStatsSpiritSpendValue();
            // The bonus feeds the companions' DPS, the total DPS and the click damage.
            foreach (ComradeInArms ComradeInArms in SceneStats.ComradeInArmsMass)
            {
                ComradeInArms.UpdateDPS();
                ComradeInArms.UpdateAttackSpeed();
            }
            SceneStats.CalculationAllDPS();
            UIManager.UpdateDPS();
            SceneStats.PlayerPumping.UpdateDPC();
            UIManager.UpdateDPC();
        }
    }

    /// <summary>
    /// Adds StartValue once, to the bonus of the same name that ComradeInArms.UpdateSkills raises.
    /// </summary>
    public void UpdateSkillsPet()
    {
        string TypeSkill = (string)XMLManager.Pets.Root.Element("PetID_" + IdPet).Attribute("TypeSkill");
        switch ((TypeSkillClass.TypeSkill)Enum.Parse(typeof(TypeSkillClass.TypeSkill), TypeSkill))
        {
            case TypeSkillClass.TypeSkill.IncreaseAllHeroesDPS: PlayerStats.AllDPSMultiplier += StartValue; break;
            case TypeSkillClass.TypeSkill.BossTimer: PlayerStats.BossTimerMultiplier += StartValue; break;
            case TypeSkillClass.TypeSkill.ClickDamage: PlayerStats.ClickDamageMultiplier += StartValue; break;
            case TypeSkillClass.TypeSkill.CriticalDamage: PlayerStats.CriticalDamageMultiplier += StartValue; break;
            case TypeSkillClass.TypeSkill.GoldGain: PlayerStats.GoldGainMultiplier += StartValue; break;
            case TypeSkillClass.TypeSkill.AttackSpeed: PlayerStats.AttackSpeedMultiplier += StartValue; break;
            case TypeSkillClass.TypeSkill.AllDamage: PlayerStats.AllDamageMultiplier += StartValue; break;
            case TypeSkillClass.TypeSkill.DamageFromDPSMultiplier: PlayerStats.DamageFromDPSMultiplier += StartValue; break;
        }
    }
}
