/*
 * Runs the fight loop of the scene. Start takes the shared references from SceneManager, spawns
 * the first enemy, and loads companions, pets and spells from XML data and localization. It then
 * sums the DPS and sets the boss timer. Each frame, Update counts down the boss timer and polls
 * the timer of each active spell through a fixed index into usingSpells, clearing that spell's
 * flag when it ends. UpCurrentNumEnemy steps through regular enemies until the boss, and
 * InButtleBoss and BackLocation switch between boss and regular fights; enemy HP grows
 * geometrically with location, and coin rewards are derived from HP.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

// Статистика сцены (Игровые настройки: ссылки, префабы, улучшения, стоимости)
public class SceneStats : Singleton<SceneStats>
{
    /// <summary>
    /// Set to true once the mob counter reaches 9; this class never clears it, so later kills only
    /// respawn regular enemies without advancing the counter.
    /// </summary>
    [Tooltip("Началась ли битва с боссом")]
    public Boolean BossIsAvailable;

    [Tooltip("Массив префабов мобов")]
    public CharacterGeneration[] EnemeBasePrefabs;

    /// <summary>
    /// Index i matches PlayerStats.LvLComrade[i]; CalculationAllDPS sums the DPS of every entry.
    /// </summary>
    public ComradeInArms[] ComradeInArmsMass;
    /// <summary>
    /// Index i matches PlayerStats.LvLPets[i], which sets the pet's rank.
    /// </summary>
    public Pet[] PetMass;
    /// <summary>
    /// Update reads fixed slots 0–6 (advertising award, autoclick, DPS, crit, gold, coins per
    /// click, DPC), so this order must match the matching Spell flags below.
    /// </summary>
    public UsingSpell[] usingSpells;

    [Tooltip("UI-слайдер хп врага")]
    public UnityEngine.UI.Slider EnemySliderHp;

    [Tooltip("UI-текст хп врага")]
    public UnityEngine.UI.Text EnemyTextHP;

    [Tooltip("Родтельская трансформ-компонента (ливера) монет на сцене")]
    public Transform CoinsTransform;

    [Tooltip("Родтельская трансформ-компонента (ливера) монет из UI")]
    // UI-компонента, которая получит финальный счет монет c(CoinsTransform) и отправить в основной счет монет
    public Transform CoinsTransformUI;

    /// <summary>
    /// HP at location 1; CountingEnemyMaxHp scales every other location from it.
    /// </summary>
    [Tooltip("Стартовое хп для последующего расчета хп мобов")]
    [Range(1, 500)]
    public Int32 StartEnemyHp;

    /// <summary>
    /// Ratio applied once per location step, so HP grows geometrically.
    /// </summary>
    [Tooltip("Шаг качества хп для 11 следующих зон (10 MOB + BOSS)")]
    public float StepOfHealthEnemy;

    /// <summary>
    /// Used as a divisor of the enemy's HP, not as a coin amount: a larger value gives fewer coins.
    /// </summary>
    [Tooltip("Стартовое награждение за убийство врага")]
    public int EnemyCoins;

    /// <summary>
    /// Divisor of a boss's HP when computing its coin reward.
    /// </summary>
    [Tooltip("Стартовое награждение за убийство босса")]
    public int BossEnemyCoins;

    [Tooltip("Ссылка на класс с прокачками игрока")]
    public PlayerPumping PlayerPumping;

    [Tooltip("Ссылка на главный класс со сценными ссылками")]
    public SceneManager SceneManager;

    // Ссылки
    private PlayerStats PlayerStats;
    private UIManager UIManager;
    private XMLManager XMLManager;
    private AtlasManager AtlasManager;
    private Localization Localization;

    // Текущий враг
    private GameObject Enemy;
    /// <summary>
    /// Always points to the most recently created enemy; the autoclicker hits it.
    /// </summary>
    public EnemyStats TargetEnemyStats;

    // Состояние боя с боссом
    public Boolean ButtleBoss;
    /// <summary>
    /// Each spell flag is cleared by Update as soon as the matching usingSpells timer check returns
    /// false; TouchObjCoins reads this flag and SpellAdditionalGold to double or triple a coin
    /// reward.
    /// </summary>
    public Boolean advertisingAward;
    public Boolean SpellAutoclicking;
    public Boolean SpellAdditionalGold;
    public Boolean SpellIncreaseDPS;
    public Boolean SpellIncreaseDPC;
    public Boolean SpellIncreasedChanceCriticalStrike;
    public Boolean SpellCoinsPerClick;
    // Таймер битвы с боссом
    Single StartTimerBoss;
    Single TimerBoss;


    [Tooltip("Общий мультиплекатор статов от прокачек или бонусов")]
    public int CurrentScaleLvLUp = 1;

    /// <summary>
    /// Auto-clicks left; each one consumes one, and at zero the autoclick spell stays active but
    /// does nothing.
    /// </summary>
    public int CountAutoclicking;
    /// <summary>
    /// Seconds until the next auto-click; reset to 0.1 after each click.
    /// </summary>
    float TimerAutoclicking = 0.1f;

    // Start is called before the first frame update
    void Start()
    {
        // These are read here, so SceneManager must have them assigned before this Start runs.
        PlayerStats = SceneManager.PlayerStats;
        UIManager = SceneManager.UIManager;
        XMLManager = SceneManager.XMLManager;
        AtlasManager = SceneManager.AtlasManager;
        Localization = SceneManager.Localization;

        // Always spawns a regular enemy, whatever the boss state was.
        CreateEnemy(PlayerStats.NumZone_1, PlayerStats.NumZone_2, false);
        UIManager.StartConecting();
        StartUpdatePetMass();
        StartUpdateComradeStats();
        StartUpdateSpellMass();
        // Рассчитыаем dps после загрузки спела и компонентов, дабы не выводить в первый раз super big
        CalculationAllDPS();

        // Sets the boss timer from PlayerStats.BossTimerMultiplier, so that value must already be
        // loaded.
        UpdateTimerBoss();
    }

    void Update()
    {
        if (ButtleBoss)
        {
            // On timeout the player stays in the boss fight: a new boss spawns at full HP and the
            // timer restarts.
            if (TimerBoss <= 0)
            {
                Destroy(Enemy.gameObject);
                CreateEnemy(PlayerStats.NumZone_1, PlayerStats.NumZone_2, true);
                TimerBoss = StartTimerBoss;
            }
            else
            {
                TimerBoss -= Time.deltaTime;
                UIManager.UpdateTimerBoss(TimerBoss);
            }
        }



        // Дополнительная награда за просмотр обьявы
        if (advertisingAward)
        {
            // The flag stays true only while CheckingTimer reports the spell as running.
            advertisingAward = usingSpells[0].CheckingTimer();
        }
        // Спелл атуоклик
        if (SpellAutoclicking)
        {
            SpellAutoclicking = usingSpells[1].CheckingTimer();

            // Автокликинг
            if (SpellAutoclicking) SpellAutoclickingActiv();
        }
        // Улучшение агата дпс
        if (SpellIncreaseDPS)
        {
            SpellIncreaseDPS = usingSpells[2].CheckingTimer();
            // When the spell ends, the DPS display is refreshed once so the boosted value is no
            // longer shown.
            if (!SpellIncreaseDPS)
            {
                UIManager.UpdateDPS();
            }
        }
        // Дополнительный бонус урона для клика
        if (SpellIncreasedChanceCriticalStrike)
        {
            SpellIncreasedChanceCriticalStrike = usingSpells[3].CheckingTimer();
        }
        // Дополнительные монеты с мобов
        if (SpellAdditionalGold)
        {
            SpellAdditionalGold = usingSpells[4].CheckingTimer();
        }
        if (SpellCoinsPerClick)
        {
            SpellCoinsPerClick = usingSpells[5].CheckingTimer();
        }
        if (SpellIncreaseDPC)
        {
            SpellIncreaseDPC = usingSpells[6].CheckingTimer();
            // As with DPS, the click damage display is refreshed once when the spell ends.
            if (!SpellIncreaseDPC)
            {
                UIManager.UpdateDPC();
            }
        }
    }

    /// <summary>
    /// Создание противников
    /// </summary>
    /// <param name="zone_1"> Зона завода коров </param>
    /// <param name="zone_2"> Уровень врага </param>
    /// <param name="IsBoss"> Создание босса </param>
    public void CreateEnemy(Int32 zone_1, Int32 zone_2, Boolean IsBoss)
    {
        // Переводим зону  номер врага
        Int32 location = (((zone_1) * 5) + zone_2);

        // Создаем скопление тех префабов, что соответствуют текущим уровням зоны

        List<CharacterGeneration> AvaliablePrefabs = new List<CharacterGeneration>();

        // The location index is zone_1 * 5 + zone_2, so zone_1 2 with zone_2 3 gives 13.
        for (int i = 0; i < EnemeBasePrefabs.Length; i++)
        {
            // The filter uses PlayerStats rather than the parameters, and both zones must pass on
            // their own. A prefab with Zone_1 0 and Zone_2 3 is skipped at zone 1/1.
            if (EnemeBasePrefabs[i].Zone_1 <= PlayerStats.NumZone_1 && EnemeBasePrefabs[i].Zone_2 <= PlayerStats.NumZone_2)
            {
                AvaliablePrefabs.Add(EnemeBasePrefabs[i]);
            }
        }

        // The integer Random.Range excludes its upper bound, so each eligible prefab has an equal
        // chance.
        var go = UnityEngine.Object.Instantiate(AvaliablePrefabs[UnityEngine.Random.Range(0, AvaliablePrefabs.Count)].gameObject);

        // Генерация внешнего вида противника
        go.GetComponent<CharacterGeneration>().StartCharacterGeneration();

        // Создаем базовую ссылку для скопа
        var enemysScript = go.GetComponent<EnemyStats>();
        // Передаем расшаренный скоп
        enemysScript.SceneManager = SceneManager;

        // Передача ссылок на сцену и создание врага
        enemysScript.SliderHp = EnemySliderHp;
        enemysScript.TextHP = EnemyTextHP;
        // Kept so Update, InButtleBoss and BackLocation can destroy this enemy later.
        Enemy = go;
        TargetEnemyStats = enemysScript;

        // Определяем HP врага и проверяем на босса
        enemysScript.EnemyMaxHp = CountingEnemyMaxHp(location);

        if (IsBoss)
        {
            enemysScript.IsBoss = true;
            // Boss HP is the location HP times (zone_2 + 1), so 15 HP at zone_2 2 becomes 45.
            enemysScript.EnemyMaxHp *= (zone_2 + 1);
            // Every boss spawn restarts the boss countdown.
            UpdateTimerBoss();

        }

        if (IsBoss)
        {
            // Truncated HP divided by the divisor: with 45 HP and BossEnemyCoins 10, the reward is
            // 4.
            enemysScript.RewardCoins = Math.Truncate(enemysScript.EnemyMaxHp / BossEnemyCoins);

        }
        else
        {
            enemysScript.RewardCoins = Math.Truncate(enemysScript.EnemyMaxHp / EnemyCoins);

        }

        // The reward never drops below 1: 5 HP with EnemyCoins 10 truncates to 0, which is raised
        // to 1.
        if (enemysScript.RewardCoins <= 0)
        {
            enemysScript.RewardCoins = 1;
        }

    }

    /// <summary>
    /// Рассчет максимального хп по локации
    /// </summary>
    /// <param name="location"> локация противника </param>
    /// <returns> Хп мобов по локации</returns>
    public Double CountingEnemyMaxHp(Int32 location)
    {
        // The result is StartEnemyHp * StepOfHealthEnemy^(location - 1), truncated. With 10 and
        // 1.5, location 1 gives 10, location 2 gives 15 and location 3 gives 22.
        return Math.Truncate(StartEnemyHp * Math.Pow(StepOfHealthEnemy, location - 1));
    }

    /// <summary>
    /// Увеличиваем счетчик (1/9) обычных противников перед битвой с боссом
    /// </summary>
    public void UpCurrentNumEnemy()
    {
        if (!BossIsAvailable)
        {
            // NumMob counts regular kills up to 9. At 9 it is not incremented again; instead the
            // boss spawns and the fight starts immediately.
            if (PlayerStats.NumMob != 9)
            {
                PlayerStats.NumMob++;
                UIManager.UpdateNumZoneAndMob();
                CreateEnemy(PlayerStats.NumZone_1, PlayerStats.NumZone_2, false);
            }
            else
            {
                BossIsAvailable = true;
                CreateEnemy(PlayerStats.NumZone_1, PlayerStats.NumZone_2, true);
                // Hides the mob counter and shows the retreat button and timer for the boss fight.
                UIManager.CurrentNumEnemy.gameObject.SetActive(false);
                UIManager.BackLocation.gameObject.SetActive(true);
                UIManager.Timer.SetActive(true);
                ButtleBoss = true;
            }
        }
        else
        {
            // After the boss is unlocked, regular kills only refresh the UI and respawn without
            // touching NumMob.
            UIManager.UpdateNumZoneAndMob();
            CreateEnemy(PlayerStats.NumZone_1, PlayerStats.NumZone_2, false);
        }
    }

    /// <summary>
    /// Начало битвы с боссом
    /// </summary>
    public void InButtleBoss()
    {
        UIManager.BackLocation.gameObject.SetActive(true);
        UIManager.BattleBoss.gameObject.SetActive(false);
        // The current enemy is destroyed before the boss spawns, so Enemy refers to only one live
        // object.
        Destroy(Enemy.gameObject);
        CreateEnemy(PlayerStats.NumZone_1, PlayerStats.NumZone_2, true);
        UIManager.Timer.SetActive(true);
        UpdateTimerBoss();
        ButtleBoss = true;
    }

    /// <summary>
    /// Переход из битвы с боссом в низший уровень
    /// </summary>
    public void BackLocation()
    {
        UIManager.BackLocation.gameObject.SetActive(false);
        // BossIsAvailable stays true, so the BattleBoss button is shown again to let the player
        // re-enter the fight.
        UIManager.BattleBoss.gameObject.SetActive(true);
        Destroy(Enemy.gameObject);
        UIManager.Timer.SetActive(false);
        CreateEnemy(PlayerStats.NumZone_1, PlayerStats.NumZone_2, false);
        ButtleBoss = false;
    }

    /// <summary>
    /// Обновление характеристик наёмников 
    /// </summary>
    public void StartUpdateComradeStats()
    {
        // Lets only the first unhired companion in array order be shown; later unhired ones are
        // left in their scene state.
        Boolean FirstComradeInArms = false;

        for (int i = 0; i < ComradeInArmsMass.Length; i++)
        {
            // Runs once for each "Heroes" element. If there are none, the icon, level and skills
            // of the companion are not set.
            foreach (XElement xe in XMLManager.Heroes.Elements("Heroes"))
            {
                ComradeInArmsMass[i].ConnectionScript();
                ComradeInArmsMass[i].ImageHero.sprite = AtlasManager.TakeSprite("UI", (String)xe.Element("HeroesID_" + ComradeInArmsMass[i].IdComrade).Attribute("Icon"));
                ComradeInArmsMass[i].LvL = PlayerStats.LvLComrade[i];
                for (int y = 0; y < ComradeInArmsMass[i].SkillsIdMass.Length; y++)
                {
                    // Skill_y attributes are optional; a missing one leaves the existing slot
                    // value.
                    if (xe.Element("HeroesID_" + ComradeInArmsMass[i].IdComrade).Attribute("Skill_" + y) != null)
                    {
                        ComradeInArmsMass[i].SkillsIdMass[y] = (int)xe.Element("HeroesID_" + ComradeInArmsMass[i].IdComrade).Attribute("Skill_" + y);
                    }
                }

                // Levels 100, 200, 400, 600 and 1000 unlock slots 0–4, and a slot holding 0 has no
                // skill. At level 250, only slots 0 and 1 apply. SkillsIdMass needs at least five
                // entries.
                if (ComradeInArmsMass[i].LvL >= 100 && ComradeInArmsMass[i].SkillsIdMass[0] != 0)
                { ComradeInArmsMass[i].UpdateSkills(ComradeInArmsMass[i].SkillsIdMass[0], 0); }

                if (ComradeInArmsMass[i].LvL >= 200 && ComradeInArmsMass[i].SkillsIdMass[1] != 0)
                { ComradeInArmsMass[i].UpdateSkills(ComradeInArmsMass[i].SkillsIdMass[1], 1); }

                if (ComradeInArmsMass[i].LvL >= 400 && ComradeInArmsMass[i].SkillsIdMass[2] != 0)
                { ComradeInArmsMass[i].UpdateSkills(ComradeInArmsMass[i].SkillsIdMass[2], 2); }

                if (ComradeInArmsMass[i].LvL >= 600 && ComradeInArmsMass[i].SkillsIdMass[3] != 0)
                { ComradeInArmsMass[i].UpdateSkills(ComradeInArmsMass[i].SkillsIdMass[3], 3); }

                if (ComradeInArmsMass[i].LvL >= 1000 && ComradeInArmsMass[i].SkillsIdMass[4] != 0)
                { ComradeInArmsMass[i].UpdateSkills(ComradeInArmsMass[i].SkillsIdMass[4], 4); }
            }
            ComradeInArmsMass[i].Name = Localization.TakeTextLocalization("Heroes", "HeroNameID_" + ComradeInArmsMass[i].IdComrade);
            ComradeInArmsMass[i].TextLvLLang = Localization.TakeTextLocalization("UI", "lvl");
            ComradeInArmsMass[i].TextDPSLang = Localization.TakeTextLocalization("UI", "dps");
            ComradeInArmsMass[i].TextLvLButton.text = Localization.TakeTextLocalization("UI", "lvlButton");
            ComradeInArmsMass[i].UpdateDPS();
            ComradeInArmsMass[i].UpdateCharacteristicsHero();
            ComradeInArmsMass[i].UpdateAttackSpeed();
            ComradeInArmsMass[i].UpdateIconsSkills();
            ComradeInArmsMass[i].StartSpellMapping();

            // Hired companions are always shown, plus the first one not yet hired so it can be
            // bought.
            if (ComradeInArmsMass[i].LvL > 0)
            {
                ComradeInArmsMass[i].gameObject.SetActive(true);
            }
            else if (ComradeInArmsMass[i].LvL == 0 && !FirstComradeInArms)
            {
                ComradeInArmsMass[i].gameObject.SetActive(true);
                FirstComradeInArms = true;
            }
        }
    }

    /// <summary>
    /// Обновление таймера битвы с боссом
    /// </summary>
    public void UpdateTimerBoss()
    {
        // 30 seconds scaled by a percentage: a multiplier of 20 gives 36 s, and 0 gives 30 s.
        StartTimerBoss = 30f * (1f + PlayerStats.BossTimerMultiplier / 100f);
        TimerBoss = StartTimerBoss;
    }

    /// <summary>
    /// Обновление характеристик петов
    /// </summary>
    public void StartUpdatePetMass()
    {
        for (int i = 0; i < PetMass.Length; i++)
        {
            foreach (XElement xe in XMLManager.Pets.Elements("Pets"))
            {
                PetMass[i].StartCost = (int)xe.Element("PetID_" + PetMass[i].IdPet).Attribute("StartCost");
                PetMass[i].StartValue = (int)xe.Element("PetID_" + PetMass[i].IdPet).Attribute("StartValue");
                PetMass[i].ImagePet.sprite = AtlasManager.TakeSprite("UI", (String)xe.Element("PetID_" + PetMass[i].IdPet).Attribute("Icon"));
                PetMass[i].TextBuffLang = Localization.TakeTextLocalization("UI", (String)xe.Element("PetID_" + PetMass[i].IdPet).Attribute("TypeSkill"));

            }
            PetMass[i].Name = Localization.TakeTextLocalization("Pet", "PetNameID_" + PetMass[i].IdPet);
            PetMass[i].TextRankLang = Localization.TakeTextLocalization("UI", "Rank");

            // The rank comes from the save array at the same index, so PetMass order must match
            // LvLPets.
            PetMass[i].Rank = PlayerStats.LvLPets[i];

            // UpdateSkillsPet is applied once per rank, so rank 3 calls it three times and rank 0
            // never does.
            for (int y = 0; y < PetMass[i].Rank; y++)
            {
                PetMass[i].UpdateSkillsPet();
            }

            PetMass[i].UpdateCharacterPet();
        }
    }

    /// <summary>
    /// Обновление спелов
    /// </summary>
    public void StartUpdateSpellMass()
    {
        for (int i = 0; i < usingSpells.Length; i++)
        {
            foreach (XElement xe in XMLManager.Spelles.Elements("Spelles"))
            {
                // Values are read from every "Spelles" element; with several elements, the last
                // one wins.
                usingSpells[i].TimerActiv = (float)xe.Element("SpellesID_" + usingSpells[i].IdSpell).Attribute("TimerActiv");
                usingSpells[i].StartCDTimer = (float)xe.Element("SpellesID_" + usingSpells[i].IdSpell).Attribute("StartCDTimer");
                usingSpells[i].ImageSpell.sprite = AtlasManager.TakeSprite("UI", (String)xe.Element("SpellesID_" + usingSpells[i].IdSpell).Attribute("Icon"));
                usingSpells[i].NecessaryLevel = (int)xe.Element("SpellesID_" + usingSpells[i].IdSpell).Attribute("PlayerLvL");
            }
            usingSpells[i].TextName.text = Localization.TakeTextLocalization("Spelles", "SpellesNameID_" + usingSpells[i].IdSpell);
            usingSpells[i].TextDescription.text = Localization.TakeTextLocalization("Spelles", "SpellesDescriptionID_" + usingSpells[i].IdSpell);
            usingSpells[i].TextBlockingSkill.text = Localization.TakeTextLocalization("UI", "TextBlockingSkill");
            usingSpells[i].Duration = Localization.TakeTextLocalization("UI", "Duration");
            usingSpells[i].Cooldown = Localization.TakeTextLocalization("UI", "Cooldown");
            usingSpells[i].CooldownRemaining = Localization.TakeTextLocalization("UI", "CooldownRemaining");
            usingSpells[i].TimeRemaining = Localization.TakeTextLocalization("UI", "TimeRemaining");
            // Availability, texts and timer checking start only after the XML values above are
            // set, since they depend on them.
            usingSpells[i].SpellIsAvailable();
            usingSpells[i].UpdateTimerActivText();
            usingSpells[i].UpdateCDTimerText();
            usingSpells[i].StartCheckingTheTimer();
        }
    }

    /// <summary>
    /// Подсчет общего дпс наёмников
    /// </summary>
    public void CalculationAllDPS()
    {
        // Обнуление для дальнейшего изменения
        PlayerStats.TotalDPS = 0;
        // Resetting the total first means repeated calls never accumulate; only companion DPS is
        // summed here.
        for (int i = 0; i < ComradeInArmsMass.Length; i++)
        {
            PlayerStats.TotalDPS += ComradeInArmsMass[i].DPS;
        }
    }

    /// <summary>
    /// Автокликкер
    /// </summary>
    private void SpellAutoclickingActiv()
    {
        // With no clicks left, it returns without running the timer.
        if (CountAutoclicking <= 0)
        {
            return;
        }
        // At most one click per frame, so at low frame rates it clicks fewer than ten times a
        // second. The reset to 0.1 drops any overshoot, so 30 clicks take at least about 3 s.
        if (TimerAutoclicking <= 0)
        {
            TargetEnemyStats.PlayerClick(true);
            TimerAutoclicking = 0.1f;
            CountAutoclicking--;
        }
        else
        {
            TimerAutoclicking -= Time.deltaTime;
        }
    }
}
