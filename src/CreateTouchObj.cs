/*
 * Spawns a random tappable object after each random wait in an endless coroutine, and gives coin
 * and chest objects the scene references they need.
 */
using UnityEngine;

using System.Collections;
public  class CreateTouchObj : MonoBehaviour
{
    public SceneManager SceneManager;
    public SceneStats SceneStats;

    public GameObject[] TouchObj;
    public float TouchObjTimerMin;
    public float TouchObjTimerMax;
    private float Timer;

    private void Start()
    {
        // Random.Range on floats includes both bounds, so each wait lies between TouchObjTimerMin
        // and TouchObjTimerMax seconds.
        Timer = Random.Range(TouchObjTimerMin, TouchObjTimerMax);
        StartCoroutine(CreateObg());
    }
    private void CreateObj()
    {

        // The upper bound is exclusive, so every entry in TouchObj can spawn.
        GameObject inst = Instantiate(TouchObj[Random.Range(0,TouchObj.Length)]);
        // The spawn area runs from -2 to 2 on x and from -3.5 to 2 on y, at z -10.
        inst.transform.position = new Vector3(Random.Range(-2f, 2f), Random.Range(-3.5f, 2f), -10f);

        if (inst.GetComponent<TouchObjCoins>())
        {
            // Coin objects are given the current target enemy's RewardCoins as their value.
            inst.GetComponent<TouchObjCoins>().ConnectScript(SceneStats, SceneManager, SceneStats.TargetEnemyStats.RewardCoins);
        }
        if (inst.GetComponent<ChestBonus>())
        {
            // The chest uses these references on every tap and when paying out, so they are set
            // right after spawning.
            inst.GetComponent<ChestBonus>().SceneStats = SceneStats;
            inst.GetComponent<ChestBonus>().SceneManager = SceneManager;
        }
    }
    IEnumerator CreateObg()
    {
        while (true)
        {
            yield return new WaitForSeconds(Timer);
            CreateObj();
            Timer = Random.Range(TouchObjTimerMin, TouchObjTimerMax);
        }
    }
}
