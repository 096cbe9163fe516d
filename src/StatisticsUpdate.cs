using System;
using UnityEngine;
using UnityEngine.UI;
// Обновление данных во вкладке статистики
public class StatisticsUpdate : MonoBehaviour
{
    // Ссылки
    public SceneManager SceneManager;
    private PlayerStats PlayerStats;
    private UIManager UIManager;

    // Текста со статистикой, выводимые в игрку
    public UnityEngine.UI.Text StatsDPSValue; 
    public UnityEngine.UI.Text StatsGeneralLevelHeroesValue;
    public UnityEngine.UI.Text StatsDPCValue;
    public UnityEngine.UI.Text StatsTouchValue;
    public UnityEngine.UI.Text StatsCritChanceValue;
    public UnityEngine.UI.Text StatsGoldTotalValue;
    public UnityEngine.UI.Text StatsGoldValue;
    public UnityEngine.UI.Text StatsSpiritValue;
    public UnityEngine.UI.Text StatsSpiritSpendValue;
    public UnityEngine.UI.Text StatsKillsMonstersValue;
    public UnityEngine.UI.Text StatsKillsBossesValue;

    void Awake()
    {
        // Connected before any Start: SceneStats.Start applies the companions' skills, and a
        // CriticalDamage skill refreshes the crit chance shown here.
        PlayerStats = SceneManager.PlayerStats;
        UIManager = SceneManager.UIManager;
    }

    void Start()
    {
        // DPS, DPC and gold are copied from already formatted UIManager texts, so UIManager must
        // fill them before this Start runs.
        UpdateStatsDPSValue(UIManager.DPS.text);
        UpdateStatsGeneralLevelHeroesValue();
        UpdateStatsDPCValue(UIManager.DPC.text);
        UpdateStatsTouchValue();
        UpdateStatsCritChanceValue();
        UpdateStatsGoldTotalValue();
        UpdateStatsGoldValue(UIManager.CoinsCounter.text);
        UpdateStatsSpiritValue();
        UpdateStatsSpiritSpendValue();
        UpdateStatsKillsMonstersValue();
        UpdateStatsKillsBossesValue();

    }
    /// <summary>
    /// Обновление общего дмг в секунду
    /// </summary>
    /// <param name="value"> Текст -иттого общего дпс </param>
    public void UpdateStatsDPSValue(String value)
    {
        StatsDPSValue.text = value;
    }
    /// <summary>
    /// Обновление суммарного уровня наёмников
    /// </summary>
    public void UpdateStatsGeneralLevelHeroesValue()
    {
        // The shown level is the sum of hero levels and the player level.
        StatsGeneralLevelHeroesValue.text = ClassOfStaticOperations.ConvertingNumber(PlayerStats.TotalComradLvL + PlayerStats.PlayerLvL);
    }
    /// <summary>
    /// Обнавление текущего дмг за клик
    /// </summary>
    /// <param name="value"> Текст -иттого дмг</param>
    public void UpdateStatsDPCValue(String value)
    {
        StatsDPCValue.text = value;
    }
    /// <summary>
    /// Обновление простого дмг игрока
    /// </summary>
    public void UpdateStatsTouchValue()
    {
        StatsTouchValue.text = ClassOfStaticOperations.ConvertingNumber( PlayerStats.TotalTouch);
    }
    /// <summary>
    /// Обновление шанса критического удара
    /// </summary>
    public void UpdateStatsCritChanceValue()
    {
        // Printed raw, unlike the other values, which go through ConvertingNumber.
        StatsCritChanceValue.text = PlayerStats.СriticalСhance.ToString();
    }
    /// <summary>
    /// Обновление общих заработанных монет
    /// </summary>
    public void UpdateStatsGoldTotalValue()
    {
        StatsGoldTotalValue.text = ClassOfStaticOperations.ConvertingNumber(PlayerStats.TotalGold);
    }
    /// <summary>
    /// Обновление текущего кошелька монет
    /// </summary>
    /// <param name="value"> Текст - кошелек</param>
    public void UpdateStatsGoldValue(String value)
    {
        StatsGoldValue.text = value;
    }
    /// <summary>
    /// Обновление текущего духа
    /// </summary>
    public void UpdateStatsSpiritValue()
    {
        StatsSpiritValue.text = ClassOfStaticOperations.ConvertingNumber( PlayerStats.Spirit);
    }
    /// <summary>
    /// Обновление общего затраченного на перерождение духа
    /// </summary>
    public void UpdateStatsSpiritSpendValue()
    {
        StatsSpiritSpendValue.text = ClassOfStaticOperations.ConvertingNumber( PlayerStats.TotalSpiritSpend);
    }
    /// <summary>
    /// Обновление общего кол-ва убитых монстров
    /// </summary>
    public void UpdateStatsKillsMonstersValue()
    {
        StatsKillsMonstersValue.text = ClassOfStaticOperations.ConvertingNumber( PlayerStats.TotalKillsMonsters);
    }
    /// <summary>
    /// Обновление общего кол-ва убитых боссов
    /// </summary>
    public void UpdateStatsKillsBossesValue()
    {
        StatsKillsBossesValue.text = ClassOfStaticOperations.ConvertingNumber( PlayerStats.TotalKillsBosses);
    }
}
