/*
 * Implements a clickable chest that must be tapped CountTouch times before it opens and scatters
 * coins whose values add up to its reward. Start scales the reward and schedules removal after ten
 * seconds; opening schedules removal three seconds out. CreateTouchObj assigns SceneStats and
 * SceneManager right after spawning it.
 */
using System;
using UnityEngine;

public class ChestBonus : MonoBehaviour
{
    public double Revard;
    public int Multiplier;
    public GameObject CoinsPref;
    public Animator Anim;
    public SceneStats SceneStats;
    public SceneManager SceneManager;

    bool IsOpen;
    public int CountTouch = 10;
    void Start()
    {
        Destroy(gameObject, 10f);
        // Multiplier adds whole copies, so Revard 100 with Multiplier 2 becomes 300.
        Revard += Revard * Multiplier;
    }
    public void OnMouseDown()
    {
        if (!IsOpen)
        {
            CountTouch--;
            SceneManager.Touch.TouchTransform("Chest", SceneManager.PlayerStats.Effects, false);
            // With the default of 10, the tenth tap opens the chest, and IsOpen then ignores later
            // taps.
            if (CountTouch <= 0)
            {
                Anim.SetTrigger("ChestOpen");
                GetRevard();
                IsOpen = true;
            }
            else
            {
                Anim.SetTrigger("Touching");
            }
        }
        
    }

    void GetRevard()
    {
        double PlusRevard = 0;
        double AddeCoins = 0;
        // The ad bonus and the gold spell each add one copy of the scaled reward, so 300 with both
        // becomes 900.
        if (SceneStats.advertisingAward)
        {
            PlusRevard += Revard;
        }
        if (SceneStats.SpellAdditionalGold)
        {
            PlusRevard += Revard;
        }
        Revard += PlusRevard;
        // Random.Range(10, 15) gives 10 to 14 coins, and fewer for a small reward: a reward of 5
        // gives 5 coins.
        double CoinsForChest = Math.Min(Revard, UnityEngine.Random.Range(10, 15));

        for (int i = 0; i < CoinsForChest; i++)
        {
            GameObject inst = Instantiate(CoinsPref, transform);
            inst.transform.parent = SceneStats.CoinsTransform;
            inst.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            Vector2 KickUpForse = new Vector2(UnityEngine.Random.Range(-35, 35), UnityEngine.Random.Range(10, 50));
            inst.GetComponent<Rigidbody2D>().AddForce(KickUpForse);
            Coins Coins = inst.GetComponent<Coins>();
            Coins.SceneManager = SceneManager;
            // All coins but the last get the truncated share and the last takes the remainder, so
            // 100 over 12 coins gives eleven 8s and one 12, keeping the total exact.
            if (i < CoinsForChest-1)
            {
                if (Revard/ CoinsForChest > 0)
                {
                    Coins.Revard = Math.Truncate((Revard / CoinsForChest));
                }
                else
                {
                    Coins.Revard = 1;
                }
                
                AddeCoins += Coins.Revard;
            }
            else
            {
                Coins.Revard = Revard - AddeCoins;
            }
        }
        Destroy(gameObject, 3);
    }
}
