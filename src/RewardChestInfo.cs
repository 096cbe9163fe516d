/*
 * Computes a chest reward and spawns physics coins that pay it out. StartRewardChest sets
 * RewardCoins to ten times the current target enemy's RewardCoins, shows the chest button with the
 * formatted amount, and starts a 300-second timer that hides the chest window. OpenRewardChest
 * reads that stored RewardCoins, spawns 10 to 14 coins (fewer if the reward is smaller), splits
 * the reward among them, pushes each with a random force, and hides the window. If OpenRewardChest
 * runs before any StartRewardChest, RewardCoins is 0, and no coins spawn.
 */
using System;
using System.Collections;
using UnityEngine;

public class RewardChestInfo : Singleton<RewardChestInfo>
{
    public GameObject CoinsPref;
    public double RewardCoins;
    public SceneManager SceneManager;

    public void StartRewardChest()
    {
        RewardCoins = Singleton<SceneStats>.instance.TargetEnemyStats.RewardCoins * 10;
        Singleton<UIManager>.instance.ActivButtonRewardChest(true);
        Singleton<UIManager>.instance.UpdateWindowRewardChestText(ClassOfStaticOperations.ConvertingNumber(RewardCoins));
        // A new chest restarts the delay, so an earlier chest's timer cannot close it.
        StopAllCoroutines();
        StartCoroutine(CloseRewardChestInfo());
    }


    public void OpenRewardChest()
    {
        
        double TempCoins = 0;
        // The int overload of Random.Range excludes its upper bound, so this gives 10 to 14 coins.
        // A reward of 3 gives only 3 coins.
        var CountCoins = Math.Min(RewardCoins, UnityEngine.Random.Range(10, 15));

        for (int i = 0; i < CountCoins; i++)
        {
            GameObject Clone = Instantiate(CoinsPref, transform);
            Clone.transform.parent = Singleton<SceneStats>.instance.CoinsTransform;
            Clone.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            Vector2 Force = new Vector2(UnityEngine.Random.Range(-35, 35), UnityEngine.Random.Range(10, 50));
            Clone.GetComponent<Rigidbody2D>().AddForce(Force);
            Coins Coins = Clone.GetComponent<Coins>();
            Coins.SceneManager = SceneManager;
            // Every coin except the last gets the truncated share, and the last coin gets the
            // remainder, so the coins add up to RewardCoins. For 125 over 12 coins, 11 coins get
            // 10 each and the last gets 15.
            if (i < CountCoins - 1)
                {
                if (RewardCoins / CountCoins > 0)
                {
                    Coins.Revard = Math.Truncate(RewardCoins / CountCoins);
                }
                else
                {
                    Coins.Revard = 1;
                }
                TempCoins += Coins.Revard;
            }
            else
            {
                Coins.Revard = RewardCoins - TempCoins;
            }
        }
        Singleton<UIManager>.instance.ActivWindowRewardChest(false);
    }

    IEnumerator CloseRewardChestInfo()
    {
        //Время показа кнопки  сундучка = 5 минут
        yield return new WaitForSeconds(300);
        Singleton<UIManager>.instance.ActivWindowRewardChest(false);
    }
}
