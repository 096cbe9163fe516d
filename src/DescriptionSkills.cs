using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The skill description window of a companion or of the player: who it is, and a row for each
/// skill with the level that unlocks it.
/// </summary>
public class DescriptionSkills : MonoBehaviour
{
    public Text TextName;
    public Text TextDamage;
    public Text TextLvL;
    public Image ImageHero;

    // Строки скиллов: 5 у наёмника, 7 спелов у игрока
    public GameObject[] SkillObj;
    public Image[] IconSkills;
    public Text[] TextSkillLvL;
    public Text[] TextSkillDescription;

    public SceneManager SceneManager;
    private XMLManager XMLManager;
    private Localization Localization;
    private SceneStats SceneStats;

    // Уровни открытия скиллов наёмника, как в ComradeInArms
    private readonly int[] SkillsLvL = { 100, 200, 400, 600, 1000 };

    void Awake()
    {
        // The window wakes when first opened, before the caller fills it.
        XMLManager = SceneManager.XMLManager;
        Localization = SceneManager.Localization;
        SceneStats = SceneManager.SceneStats;
    }

    void UpdateHero(string Name, string Damage, string LvL, Sprite Image)
    {
        TextName.text = Name;
        TextDamage.text = Damage;
        TextLvL.text = LvL;
        ImageHero.sprite = Image;
    }

    public void UpdateDescriptionSkills(int[] SkillsIdMass, Image[] IconSpells, string Name, string DPS, string TextLvL, Sprite ImageHero, int LvL)
    {
        UpdateHero(Name, DPS, TextLvL, ImageHero);
        for (int i = 0; i < SkillObj.Length; i++)
        {
            // A skill id of 0 is an empty slot, hidden like the rows past the companion's five.
            SkillObj[i].SetActive(i < SkillsIdMass.Length && SkillsIdMass[i] != 0);
            if (!SkillObj[i].activeSelf) { continue; }
            XElement XSkill = XMLManager.Skills.Root.Element("SkillID_" + SkillsIdMass[i]);
            // The icon is shown as the companion shows it, bright once unlocked.
            IconSkills[i].sprite = IconSpells[i].sprite;
            IconSkills[i].color = IconSpells[i].color;
            TextSkillLvL[i].text = Localization.TakeTextLocalization("UI", "lvl") + ": " + SkillsLvL[i];
            TextSkillDescription[i].text = "+" + (string)XSkill.Element("Value") + "% " + Localization.TakeTextLocalization("UI", (string)XSkill.Element("TypeSkill"));
        }
    }

    public void PlayerUpdateDescriptionSkills(string Name, string DPC, string TextLvL, Sprite ImageHero, int LvL)
    {
        UpdateHero(Name, DPC, TextLvL, ImageHero);
        for (int i = 0; i < SkillObj.Length; i++)
        {
            // Row i is the spell that PlayerPumping unlocks with usingSpells[i + 1].
            UsingSpell UsingSpell = SceneStats.usingSpells[i + 1];
            SkillObj[i].SetActive(true);
            IconSkills[i].sprite = UsingSpell.ImageSpell.sprite;
            IconSkills[i].color = LvL >= UsingSpell.NecessaryLevel ? new Color32(255, 255, 255, 255) : new Color32(100, 100, 100, 255);
            TextSkillLvL[i].text = Localization.TakeTextLocalization("UI", "lvl") + ": " + UsingSpell.NecessaryLevel;
            TextSkillDescription[i].text = Localization.TakeTextLocalization("Spelles", "SpellesNameID_" + UsingSpell.IdSpell);
        }
    }
}
