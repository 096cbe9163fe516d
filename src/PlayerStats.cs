using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/**
 * Класс статистики игрока.
 * 
 */
public class PlayerStats : Singleton<PlayerStats>
{
    /// <summary>
    /// Set by nothing in this class; other code reaches it through
    /// Singleton&lt;PlayerStats&gt;.instance or this field, and the two are separate references.
    /// </summary>
    public static PlayerStats Instance;
    private string path;

    /// <summary>
    /// Serializable so JsonUtility can write and read it; dates are kept as strings because
    /// JsonUtility does not serialize DateTime.
    /// </summary>
    [Serializable]
    public class Save //Параметры, которые мы сохраняем
    {
        public string Language;
        public int PlayerLvL;
        public double Coins;                                       
        public int Spirit;
        public int NumZone_1;  //Число фона пока игрок не достиг 100ого Уровня героя
        public int NumZone_2; // Число фона пока игрок достиг 100ого Уровня героя
        public int NumMob;
        public int СriticalСhance;
        public string TimerStertAdvertisingAward;
        public string TimerStertSpellAutoclicking;
        public string TimerStertSpellIncreaseDPS;
        public string TimerStertSpellIncreasedChanceCriticalStrike;
        public string TimerStertSpellAdditionalGold;
        public string TimerStertSpellCoinsPerClick;
        public string TimerStertSpellIncreaseDPC;
        public string DateLastSession;
        /// <summary>
        /// Array sizes must match the live arrays below; StartLoad copies by the live length, so a
        /// shorter array in an old save file throws on load.
        /// </summary>
        public int[] LvLComrade = new int[20];
        public int[] LvLPets = new int[7];

        public int TotalComradLvL;
        public double TotalTouch;
        public double TotalGold;
        public double TotalSpiritSpend;
        public double TotalKillsMonsters;
        public double TotalKillsBosses;

        public bool Effects;
        public bool Music;
        public bool Voices;
    }

    /// <summary>
    /// Every Save method copies one live field into this object and rewrites the whole file, so
    /// unsaved live fields are written with their last saved value.
    /// </summary>
    private Save sv = new Save();

    /*
     * Cтатический общие выигрыши игрока.
     * 
     * AllDPSMultiplier - Общий множитель DPS
     * DamageFromDPSMultiplier - Множитель Урона получаемый из DPS
     * BossTimerMultiplier - Множитель Времени для убийства Босса
     * GoldGainMultiplier - Множитель получения Золота
     * AttackSpeedMultiplier - Множитель скорости Aтаки
    */

    //Статика игрока, временные данные от скиллов
    public string Language;
    public int PlayerLvL;                                      

    public int[] LvLComrade = new int[20];                     
    public int[] LvLPets = new int[7];

    public double Coins;                                      

    public int Spirit;                      

    public double Damage;

    public int NumZone_1;                     

    public int NumZone_2;                    

    public int NumMob;

    public double TotalDPS;                    
    public int СriticalСhance;

    //------- Общие Статистические данные---------------------------
    public int TotalComradLvL;
    public double TotalTouch;
    public double TotalGold;
    public double TotalSpiritSpend;
    public double TotalKillsMonsters;
    public double TotalKillsBosses;

    //------- Выигрыши от перков и талантов--------------------------

    #region HeroJob
    public float AllDPSMultiplier;             //1) Heroiс aura                             //Множитель всей атаки
    public float DamageFromDPSMultiplier;      //2) The power of titan                      //Множитель урона от общей атаки 
    public float BossTimerMultiplier;          //4) Terror. A terror striking fear into the enemy   //Множитель таймера убийства Босса 
    #endregion
    #region PlayerJob
    public float ClickDamageMultiplier;        //5) Dangerous force                         
    public float AllDamageMultiplier;          //7) Strength of the righteous.
    #endregion 

    public float CriticalDamageMultiplier;

    public float GoldGainMultiplier;           //3) Brilliant aura                          //Множитель получения золота от убийства монстра
                                                                                      
    public float AttackSpeedMultiplier;        //6) Anime animation                         //Множитель скорости атаки героя

    public DateTime TimerStertAdvertisingAward;    //Таймер времени рекламы на получение наград

    public DateTime TimerStertSpellAutoclicking;   //Таймер запуска Заклинания - Автокликинг 05
    public DateTime TimerStertSpellIncreaseDPS;    //Таймер запуска Заклинания - Удвоение DPS 06
    public DateTime TimerStertSpellIncreasedChanceCriticalStrike; //Таймер запуска Заклинания - Удвоение Шанса критического удара 07
    public DateTime TimerStertSpellAdditionalGold; //Таймер запуска Заклинания - Дополнительное золото 08
    public DateTime TimerStertSpellCoinsPerClick;  //Таймер запуска Заклинания - USE 09
    public DateTime TimerStertSpellIncreaseDPC;    //Таймер запуска Заклинания - USE 10

    public DateTime DateLastSession; //Дата последней сессии игрока

    public bool Effects;
    public bool Music;
    public bool Voices;

    /// <summary>
    /// Order matters: the save object must be filled, from disk or defaults, before StartLoad
    /// copies it into the live fields.
    /// </summary>
    void Awake()
    {
        path = Path.Combine(Application.persistentDataPath, "SaveAnimeClicker.json");   // Создаем путь до Json хранилища
        if (File.Exists(path))                                                          // Проверка если файл на месте   
        {
            // Fields absent from the file keep their defaults, so a save written before a field
            // existed still loads.
            sv = JsonUtility.FromJson<Save>(File.ReadAllText(path));                     // Сохраняем всю информацию из Json хранилища в структуру sv
        }
        else CreateSave();                                                              // Если файла нет, создаем новый файл хранилища 
        // Runs after CreateSave too, so the live arrays and timers are filled in both branches.
        StartLoad();                                                                    // Загружаем из sv данные
    }

    /// <summary>
    /// Mobile platforms may kill a paused app without further callbacks, so pausing writes the
    /// current save object.
    /// </summary>
    void OnApplicationPause(bool pause)                                                 // Собитие выгрузки игры
    {
        if (pause)
        {
            File.WriteAllText(path, JsonUtility.ToJson(sv));                              // Записываем все данные из структуры sv в Json хранилище
        }
    }

    /// <summary>
    /// Writes defaults for a first launch; LvLComrade and LvLPets stay all zero from their
    /// initializers.
    /// </summary>
    void CreateSave()
    {
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            Language = sv.Language = "Ru";
        }
        else
        {
            Language = sv.Language = "EN";
        }
        
        PlayerLvL = sv.PlayerLvL = 1;
        this.Coins = sv.Coins = 0;
        Spirit = sv.Spirit = 0;
     
        NumZone_1 = sv.NumZone_1 = 0;
        NumZone_2 = sv.NumZone_2 = 1;
        NumMob = sv.NumMob = 0;

        СriticalСhance = sv.СriticalСhance = 10;

        // A fixed past moment marks the advertising reward and every spell as off cooldown;
        // DateTime.Parse reads it back in StartLoad.
        sv.TimerStertAdvertisingAward = new DateTime(2000, 8, 11, 17, 32, 52).ToString();
        
        sv.TimerStertSpellAutoclicking = new DateTime(2000, 8, 11, 17, 32, 52).ToString();   //Автокликинг 05
        sv.TimerStertSpellIncreaseDPS = new DateTime(2000, 8, 11, 17, 32, 52).ToString();    //Удвоение DPS 06
        sv.TimerStertSpellIncreasedChanceCriticalStrike = new DateTime(2000, 8, 11, 17, 32, 52).ToString(); //Удвоение Шанса критического удара 07
        sv.TimerStertSpellAdditionalGold = new DateTime(2000, 8, 11, 17, 32, 52).ToString(); //Дополнительное золото 08
        sv.TimerStertSpellCoinsPerClick = new DateTime(2000, 8, 11, 17, 32, 52).ToString();
        sv.TimerStertSpellIncreaseDPC = new DateTime(2000, 8, 11, 17, 32, 52).ToString();

        // Empty means no previous session; StartLoad then leaves DateLastSession at
        // DateTime.MinValue.
        sv.DateLastSession = string.Empty;
        sv.TotalComradLvL = 0;
        sv.TotalTouch = 0;
        sv.TotalGold = 0;
        sv.TotalSpiritSpend = 0;
        sv.TotalKillsMonsters = 0;
        sv.TotalKillsBosses = 0;
        
        sv.Effects = true;
        sv.Music = true;
        sv.Voices = true;

        File.WriteAllText(path, JsonUtility.ToJson(sv));                              // Сохраняем данные в json файл
    }

    /// <summary>
    /// Pets, statistics, sound settings and language survive a restart; level, coins, zones,
    /// comrade levels and cooldowns reset.
    /// </summary>
    public void RestartCreateSave()                                         // Сбрасываем прогресс игрока для рестарта и начисляем ему Ki
    {
        // Must run before the resets below: CalculationSpirits reads the live PlayerLvL and
        // LvLComrade, as the rebirth window counts them.
        sv.Spirit += CalculationSpirits();                              //Добавляем Ki за рестарт в зависимости от собраных другарей

        PlayerLvL = sv.PlayerLvL = 1;
        Coins = sv.Coins = 0;
        NumZone_1 = sv.NumZone_1 = 0;
        NumZone_2 = sv.NumZone_2 = 1;
        NumMob = sv.NumMob = 0;
        СriticalСhance = sv.СriticalСhance = 10;

        // Only the save copy is cleared; the scene reload below rebuilds the live array from it.
        for (int i = 0; i < sv.LvLComrade.Length; i++)                  //При рестарте игры обнуляем прогресс уровня героев 
        {
            sv.LvLComrade[i] = 0;
        }

        sv.TimerStertAdvertisingAward = new DateTime(2000, 8, 11, 17, 32, 52).ToString(); //от рекламы получения временных выигрышей 

        sv.TimerStertSpellAutoclicking = new DateTime(2000, 8, 11, 17, 32, 52).ToString();   //Автокликинг 05
        sv.TimerStertSpellIncreaseDPS = new DateTime(2000, 8, 11, 17, 32, 52).ToString();    //Удвоение DPS 06
        sv.TimerStertSpellIncreasedChanceCriticalStrike = new DateTime(2000, 8, 11, 17, 32, 52).ToString(); //Удвоение Шанса критического удара 07
        sv.TimerStertSpellAdditionalGold = new DateTime(2000, 8, 11, 17, 32, 52).ToString(); //Дополнительное золото 08
        sv.TimerStertSpellCoinsPerClick = new DateTime(2000, 8, 11, 17, 32, 52).ToString();  //дополнительные монеты за 1 клик 09 
        sv.TimerStertSpellIncreaseDPC = new DateTime(2000, 8, 11, 17, 32, 52).ToString();    //увеличение урона за 1 клик 10

        sv.DateLastSession = string.Empty;

        File.WriteAllText(path, JsonUtility.ToJson(sv));

        // Reloading the active scene restarts every object so they pick up the reset values.
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    public void StartLoad()                                                     //При старте игры в PlayerStats полностью передаем всю информацию из Save
    {
        this.Coins = sv.Coins;
        Spirit = sv.Spirit;
        NumZone_1 = sv.NumZone_1;
        NumZone_2 = sv.NumZone_2;
        NumMob = sv.NumMob;
        PlayerLvL = sv.PlayerLvL;
        for (int i = 0; i < LvLComrade.Length; i++)
        {
            LvLComrade[i] = sv.LvLComrade[i];
        }
        for (int i = 0; i < LvLPets.Length; i++)
        {
            LvLPets[i] = sv.LvLPets[i];
        }
        // DateTime.Parse uses the current culture, and the strings are written with ToString in
        // the same culture, so a save moved across locales can fail to parse.
        TimerStertAdvertisingAward = DateTime.Parse(sv.TimerStertAdvertisingAward);
        TimerStertSpellAutoclicking = DateTime.Parse(sv.TimerStertSpellAutoclicking);
        TimerStertSpellIncreaseDPS = DateTime.Parse(sv.TimerStertSpellIncreaseDPS);
        TimerStertSpellIncreasedChanceCriticalStrike = DateTime.Parse(sv.TimerStertSpellIncreasedChanceCriticalStrike);
        TimerStertSpellAdditionalGold = DateTime.Parse(sv.TimerStertSpellAdditionalGold);
        TimerStertSpellCoinsPerClick = DateTime.Parse(sv.TimerStertSpellCoinsPerClick);
        TimerStertSpellIncreaseDPC = DateTime.Parse(sv.TimerStertSpellIncreaseDPC);
        if (sv.DateLastSession != string.Empty)
        {
            DateLastSession = DateTime.Parse(sv.DateLastSession);
        }
        TotalComradLvL = sv.TotalComradLvL;
        TotalTouch = sv.TotalTouch;
        TotalGold = sv.TotalGold;
        TotalSpiritSpend = sv.TotalSpiritSpend;
        TotalKillsMonsters = sv.TotalKillsMonsters;
        TotalKillsBosses = sv.TotalKillsBosses;
        СriticalСhance = sv.СriticalСhance;

        Effects = sv.Effects;
        Music = sv.Music;
        Voices = sv.Voices;
        Language = sv.Language;
    }

    /// <summary>
    /// One spirit per comrade with a level above zero, plus one per full 1000 of combined levels;
    /// for example 5 levelled comrades, TotalComradLvL 2400 and PlayerLvL 150 give 5 + 2550 / 1000
    /// = 7.
    /// </summary>
    public int CalculationSpirits()     //Подсчитываем сколько KI получит игрок за рестарт
    {
        int Spirits = 0;
        for (int i = 0; i < LvLComrade.Length; i++)
        {
            if (LvLComrade[i] > 0)
            {
                Spirits++;
            }
        }

        Spirits += (TotalComradLvL + PlayerLvL) / 1000; //За каждые 1000 уровней друзей и самого игрока + 1 KI

        return Spirits;
    }

    public void SaveCoins()                                     //Сохранить монеты
    {
        sv.Coins = this.Coins;
        File.WriteAllText(path, JsonUtility.ToJson(sv));
    }

    public void SaveSpirit()                                     //Сохранить Ki
    {
        sv.Spirit = Spirit;
        File.WriteAllText(path, JsonUtility.ToJson(sv));
    }

    public void SaveLocation()                                     //Сохранить локацию
    {
        sv.NumZone_1 = NumZone_1;
        sv.NumZone_2 = NumZone_2;
        sv.NumMob = NumMob;
        File.WriteAllText(path, JsonUtility.ToJson(sv));
    }

    public void SavePlayerLvL()
    {
        
        sv.PlayerLvL = PlayerLvL;
        File.WriteAllText(path, JsonUtility.ToJson(sv));
    }

    /// <summary>
    /// num must be a valid index into both comrade arrays, 0 to 19.
    /// </summary>
    public void SaveLvLComrade(int num)
    {
        sv.LvLComrade[num]= LvLComrade[num];
        File.WriteAllText(path, JsonUtility.ToJson(sv));
    }

    /// <summary>
    /// num must be a valid index into both pet arrays, 0 to 6.
    /// </summary>
    public void SaveRankPet(int num)
    {
        sv.LvLPets[num] = LvLPets[num];
        File.WriteAllText(path, JsonUtility.ToJson(sv));
    }

    public void SaveEffects (bool value)
    {
        Effects = value;
        sv.Effects = Effects;
        File.WriteAllText(path, JsonUtility.ToJson(sv));
    }

    public void SaveMusic(bool value)
    {
        Music = value;
        sv.Music = Music;
        File.WriteAllText(path, JsonUtility.ToJson(sv));
    }

    public void SaveVoices(bool value)
    {
        Voices = value;
        sv.Voices = Voices;
        File.WriteAllText(path, JsonUtility.ToJson(sv));
    }

    public void SaveDateLastSession()
    {
        DateLastSession = DateTime.Now;
        // Stored in the current culture format so StartLoad can parse it back.
        sv.DateLastSession = DateLastSession.ToString();
        File.WriteAllText(path, JsonUtility.ToJson(sv));
    }

    public void SaveTotalComradLvL()
    {
        sv.TotalComradLvL = TotalComradLvL;
        File.WriteAllText(path, JsonUtility.ToJson(sv));
    }

    public void SaveTotalTouch()
    {
        sv.TotalTouch = TotalTouch;
        File.WriteAllText(path, JsonUtility.ToJson(sv));
    }

    public void SaveTotalGold()
    {
        sv.TotalGold = TotalGold;
        File.WriteAllText(path, JsonUtility.ToJson(sv));
    }

    public void SaveTotalSpiritSpend()
    {
        sv.TotalSpiritSpend = TotalSpiritSpend;
        File.WriteAllText(path, JsonUtility.ToJson(sv));
    }

    public void SaveTotalKillsMonsters()
    {
        sv.TotalKillsMonsters = TotalKillsMonsters;
        File.WriteAllText(path, JsonUtility.ToJson(sv));
    }

    public void SaveTotalKillsBosses()
    {
        sv.TotalKillsBosses = TotalKillsBosses;
        File.WriteAllText(path, JsonUtility.ToJson(sv));
    }

    /// <summary>
    /// Records now as the start of the given cooldown; an unknown type changes nothing but still
    /// rewrites the file.
    /// </summary>
    public void SaveCDSpells(TypeSpellClass.TypeSpell TypeSpell)
    {
        switch (TypeSpell)
        {
            case TypeSpellClass.TypeSpell.advertisingAward:
                TimerStertAdvertisingAward = DateTime.Now;
                sv.TimerStertAdvertisingAward = TimerStertAdvertisingAward.ToString();
                break;
            case TypeSpellClass.TypeSpell.SpellAutoclicking:
                TimerStertSpellAutoclicking = DateTime.Now;
                sv.TimerStertSpellAutoclicking = TimerStertSpellAutoclicking.ToString();
                break;
            case TypeSpellClass.TypeSpell.SpellAdditionalGold:
                TimerStertSpellAdditionalGold = DateTime.Now;
                sv.TimerStertSpellAdditionalGold = TimerStertSpellAdditionalGold.ToString();
                break;
            case TypeSpellClass.TypeSpell.SpellIncreaseDPS:
                TimerStertSpellIncreaseDPS = DateTime.Now;
                sv.TimerStertSpellIncreaseDPS = TimerStertSpellIncreaseDPS.ToString();
                break;
            case TypeSpellClass.TypeSpell.SpellIncreaseDPC:
                TimerStertSpellIncreaseDPC = DateTime.Now;
                sv.TimerStertSpellIncreaseDPC = TimerStertSpellIncreaseDPC.ToString();
                break;
            case TypeSpellClass.TypeSpell.SpellIncreasedChanceCriticalStrike:
                TimerStertSpellIncreasedChanceCriticalStrike = DateTime.Now;
                sv.TimerStertSpellIncreasedChanceCriticalStrike = TimerStertSpellIncreasedChanceCriticalStrike.ToString();
                break;
            case TypeSpellClass.TypeSpell.SpellCoinsPerClick:
                TimerStertSpellCoinsPerClick = DateTime.Now;
                sv.TimerStertSpellCoinsPerClick = TimerStertSpellCoinsPerClick.ToString();
                break;
            default:
                break;
        }
        File.WriteAllText(path, JsonUtility.ToJson(sv));
    }

    internal void SaveLanguage()
    {
        sv.Language = Language;
        File.WriteAllText(path, JsonUtility.ToJson(sv));
    }
}
