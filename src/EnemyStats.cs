using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The enemy on screen: taps and companions hit it; at zero HP it drops its coins and the next
/// enemy, or the next zone after a boss, follows.
/// </summary>
public class EnemyStats : MonoBehaviour
{
    public SceneManager SceneManager;
    public Slider SliderHp;
    public Text TextHP;
    public double EnemyMaxHp;
    public double EnemyHp;
    public bool IsBoss;
    public double RewardCoins;
    public GameObject CoinsPref;
    public CharacterGeneration CharacterGeneration;
    public AudioSource AudioSource;

    private PlayerStats PlayerStats;
    private SceneStats SceneStats;
    private UIManager UIManager;
    private StatisticsUpdate StatisticsUpdate;

    void Start()
    {
        ConnectionScript();
    }

    /// <summary>
    /// Runs once, in Start or on the first hit, whichever comes first: a companion or the autoclick
    /// may hit an enemy created earlier in the same frame.
    /// </summary>
    public void ConnectionScript()
    {
        if (PlayerStats) { return; }
        PlayerStats = SceneManager.PlayerStats;
        SceneStats = SceneManager.SceneStats;
        UIManager = SceneManager.UIManager;
        StatisticsUpdate = SceneManager.StatisticsUpdate;
        EnemyHp = EnemyMaxHp;
        UpdateHp();
    }

    void OnMouseDown()
    {
        PlayerClick(false);
    }

    public void PlayerClick(bool AutoClicking)
    {
        ConnectionScript();
        // The same damage that UIManager.UpdateDPC shows.
        double Damage = PlayerStats.Damage + PlayerStats.TotalDPS * PlayerStats.DamageFromDPSMultiplier;
        if (SceneStats.SpellIncreaseDPC) { Damage *= 2; }
        int CriticalChance = SceneStats.SpellIncreasedChanceCriticalStrike ? PlayerStats.СriticalСhance * 2 : PlayerStats.СriticalСhance;
        bool Crit = UnityEngine.Random.Range(0, 100) < CriticalChance;
        // A critical hit deals double damage, made stronger by CriticalDamageMultiplier percent.
        if (Crit) { Damage *= 2 * (1 + PlayerStats.CriticalDamageMultiplier / 100); }

        SceneManager.Touch.TouchTransform("Attack", PlayerStats.Effects, AutoClicking);
        SceneManager.DamageValue.TakeDamageText(ClassOfStaticOperations.ConvertingNumber(Damage), Crit);

        PlayerStats.TotalTouch++;
        PlayerStats.SaveTotalTouch();
        StatisticsUpdate.UpdateStatsTouchValue();

        if (SceneStats.SpellCoinsPerClick)
        {
            // The coins spell pays a tenth of the enemy's reward per tap, at least one coin.
            PlayerStats.Coins += Math.Max(Math.Truncate(RewardCoins / 10), 1);
            PlayerStats.SaveCoins();
            UIManager.UpdateCoinsCounter();
        }
        if (PlayerStats.Voices)
        {
            AudioSource.clip = CharacterGeneration.DamageAudioClips[UnityEngine.Random.Range(0, CharacterGeneration.DamageAudioClips.Length)];
            AudioSource.Play();
        }
        TakeDamege(Damage);
    }

    public void TakeDamege(double Damage)
    {
        ConnectionScript();
        // A dead enemy takes no more hits and pays nothing more.
        if (EnemyHp <= 0) { return; }
        EnemyHp -= Damage;
        UpdateHp();
        if (EnemyHp <= 0) { Dead(); }
    }

    void UpdateHp()
    {
        SliderHp.maxValue = (float)EnemyMaxHp;
        SliderHp.value = (float)Math.Max(EnemyHp, 0);
        TextHP.text = ClassOfStaticOperations.ConvertingNumber(Math.Max(EnemyHp, 0));
    }

    void Dead()
    {
        if (PlayerStats.Voices)
        {
            AudioSource.clip = CharacterGeneration.DeadAudioClip;
            AudioSource.Play();
        }
        // The ad award and the gold spell each add one more reward, as in ChestBonus.
        double Revard = Math.Truncate(RewardCoins * (1 + PlayerStats.GoldGainMultiplier / 100));
        double PlusRevard = 0;
        if (SceneStats.advertisingAward) { PlusRevard += Revard; }
        if (SceneStats.SpellAdditionalGold) { PlusRevard += Revard; }
        DropCoins(Revard + PlusRevard);

        if (!IsBoss)
        {
            PlayerStats.TotalKillsMonsters++;
            PlayerStats.SaveTotalKillsMonsters();
            StatisticsUpdate.UpdateStatsKillsMonstersValue();
            SceneStats.UpCurrentNumEnemy();
            PlayerStats.SaveLocation();
        }
        else
        {
            PlayerStats.TotalKillsBosses++;
            PlayerStats.SaveTotalKillsBosses();
            StatisticsUpdate.UpdateStatsKillsBossesValue();
            // Five sub-zones a zone: 0 - 5 is followed by 1 - 1.
            PlayerStats.NumZone_2++;
            if (PlayerStats.NumZone_2 > 5)
            {
                PlayerStats.NumZone_1++;
                PlayerStats.NumZone_2 = 1;
            }
            PlayerStats.NumMob = 0;
            SceneStats.BossIsAvailable = false;
            SceneStats.ButtleBoss = false;
            UIManager.BossDead();
            UIManager.UpdateNumZoneAndMob();
            SceneManager.ChangeBackgroundLocation.UpdateBackground(PlayerStats.NumZone_1);
            PlayerStats.SaveLocation();
            Singleton<RewardChestInfo>.instance.StartRewardChest();
            SceneStats.CreateEnemy(PlayerStats.NumZone_1, PlayerStats.NumZone_2, false);
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Three to five coins share the reward; the last takes the remainder, so they pay it whole.
    /// </summary>
    void DropCoins(double Revard)
    {
        int CountCoins = (int)Math.Min(Revard, UnityEngine.Random.Range(3, 6));
        double Share = Math.Truncate(Revard / CountCoins);
        for (int i = 0; i < CountCoins; i++)
        {
            GameObject inst = Instantiate(CoinsPref, transform);
            inst.transform.parent = SceneStats.CoinsTransform;
            inst.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-35, 35), UnityEngine.Random.Range(10, 50)));
            Coins Coins = inst.GetComponent<Coins>();
            Coins.SceneManager = SceneManager;
            Coins.Revard = i < CountCoins - 1 ? Share : Revard - Share * (CountCoins - 1);
        }
    }
}
