using System;
using UnityEngine;

/// <summary>
/// Скрипт, присваиваемый монетке, выпавшей при смерти противника, для ее работы
/// </summary>
public class TouchObjCoins : MonoBehaviour
{
    // Ссылки
    public SceneManager SceneManager;
    public SceneStats SceneStats;

    // Награда за объект
    public Double Revard;

    // Префаб скопления монет
    public GameObject CoinsPref;

    // Анимация монетки, состояшей из спрайтов
    public Animator Anim;

    // Сквозняк для мультиплекатора награды
    public double Multiplier;

    // Применение мультиплекатора награды и удаление объекта через 5 секунд
    void Start()
    {
        // The multiplier is applied once here, and the reward is never below 1.
        Revard = Math.Max(Revard * Multiplier, 1);
        // An uncollected coin disappears after 5 seconds along with its reward.
        Destroy(gameObject, 5);
    }

    // При клике-присуждение награды
    public void OnMouseDown()
    {
        GetRevard();
        Anim.SetTrigger("Touch");

    }

    // Привязка ссылок и награды
    public void ConnectScript(SceneStats Stats, SceneManager Manager, Double value)
    {
        SceneManager = Manager;
        SceneStats = Stats;
        Revard = value;
    }
    // Подсчет награды

    void GetRevard()
    {
        Double bonusAmount = 0;// Мультиплекатор бонусов на монеты.

        Double TempRevard = 0;// Уже распределенная награда

        Double TotalRevard = Revard;

        // Подсчет-контроль бонусов
        if (SceneStats.advertisingAward)
        {
            // Each active bonus adds the full base reward, so both together triple it.
            bonusAmount += Revard;
        }
        if (SceneStats.SpellAdditionalGold)
        {
            bonusAmount += Revard;
        }
        TotalRevard += bonusAmount;

        // Сколько монеток спавнить(от 2-х до 3-х)
        Double CountCoins = Math.Min(TotalRevard, UnityEngine.Random.Range(2, 4));

        for (int i = 0; i < CountCoins; i++)
        {
            GameObject CurrentCoins = UnityEngine.Object.Instantiate(CoinsPref, transform);// Спавн монет

            // Помещаем монеты в радную иерархию на сцене
            CurrentCoins.transform.parent = SceneStats.CoinsTransform;
            CurrentCoins.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

            // Силовой эффект разлетания
            Vector2 force = new Vector2(UnityEngine.Random.Range(-35, 35), UnityEngine.Random.Range(10, 50));
            CurrentCoins.GetComponent<Rigidbody2D>().AddForce(force);

            Coins coinsScript = CurrentCoins.GetComponent<Coins>();
            coinsScript.SceneManager = SceneManager;

            // Деление наград по монетам
            if (i < CountCoins - 1)
            {
                if (TotalRevard / CountCoins > 0)
                {
                    // All but the last coin get the truncated share; the last gets the rest, so
                    // the sum equals TotalRevard. For TotalRevard 10 and 3 coins: 3, 3 and 4.
                    coinsScript.Revard = (Math.Truncate(TotalRevard / CountCoins));
                }
                else
                {
                    coinsScript.Revard = 1;
                }
                TempRevard += coinsScript.Revard; // Доп труцатед! добавляем к общей награде.
            }
            else
            {
                coinsScript.Revard = TotalRevard - TempRevard;
            }                                           // Если это последняя монетка - остатку целых монет передается количество равное общей награде - фактическому спавненному кол-ву объектов с бонусами.
        }




    }
}
