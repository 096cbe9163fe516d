/*
 * Represents a coin that waits five seconds, or until the pointer passes over it, then loses its
 * colliders and glides to the UI coin counter. On arrival it credits its Revard to the player. Its
 * creator must set SceneManager before Start, which takes the target transform and the shared
 * managers from it.
 */
using UnityEngine;

public class Coins : MonoBehaviour
{
    public double Revard;
    private float Timer=5;
    public Transform TransformCoins;
    private float i;
    private bool StartTransform;
    public AudioClip[] audioClips = new AudioClip[3];
    public AudioSource Sound;

    private PlayerStats PlayerStats;
    private UIManager UIManager;
    private StatisticsUpdate StatisticsUpdate;
    public  SceneManager SceneManager;
    public CircleCollider2D coins;
    public CircleCollider2D Collider;
    void Start()
    {
        TransformCoins = SceneManager.SceneStats.CoinsTransformUI;
        PlayerStats = SceneManager.PlayerStats;
        UIManager = SceneManager.UIManager;
        StatisticsUpdate = SceneManager.StatisticsUpdate;
    }
   
    private void Update()
    {
        // Runs on the first frame the timer has expired without a hover; setting StartTransform
        // below stops it from repeating.
        if (!StartTransform&&Timer<=0)
        {
            Destroy(coins);
            Destroy(Collider);
        }
        if (Timer <=0)
        {
            StartTransform = true;
            // i counts frames of travel, so the lerp fraction i/100 grows each frame and reaches 1
            // at the hundredth frame, which snaps the coin onto the target.
            i++;
            TransforPosition();
        }
        else
        {
            Timer -= Time.deltaTime;
        }
    }
    void DestroyObj()
    {
        PlayerStats.Coins += Revard;
        PlayerStats.TotalGold += Revard;
        PlayerStats.SaveTotalGold();
        StatisticsUpdate.UpdateStatsGoldTotalValue();
        PlayerStats.SaveCoins();
        UIManager.UpdateCoinsCounter();
        Destroy(gameObject);
    }
    void TransforPosition()
    {
        transform.position = Vector3.Lerp(transform.position, TransformCoins.position, i / 100);
        // Travel ends within 0.5 units, and DestroyObj then adds Revard to both Coins and
        // TotalGold and saves both before removing the object.
        if (Vector3.Distance(transform.position, TransformCoins.position) < 0.5f)
        {
            DestroyObj();
        }
    }

    void OnMouseOver()
    {
        // Removing the colliders here stops further hover calls, so the sound plays only once per
        // coin.
        Timer = 0;
        StartTransform = true;
        Destroy(coins);
        Destroy(Collider);
        if (PlayerStats.Effects)
        {
            // Random.Range on ints excludes the upper bound, so any of the clips is chosen.
            Sound.clip = audioClips[Random.Range(0, audioClips.Length)];
            Sound.Play();
        }
    }
}
