/*
 * Dresses an enemy figure by giving each of six sprite renderers a random sprite from its matching
 * array, and sends EnemyName to the UI manager singleton. Every array must hold at least one
 * sprite: for an empty array Random.Range returns 0 and indexing it fails.
 */
using UnityEngine;

public class CharacterGeneration : MonoBehaviour
{
    public SpriteRenderer body;
    public SpriteRenderer dress;
    public SpriteRenderer bottom;
    public SpriteRenderer hairstyle;
    public SpriteRenderer eyes;
    public SpriteRenderer accessories;

    public  string EnemyName;
    public int Zone_1;
    public int Zone_2;
    public int NumeEyes;

    public Sprite[] bodyMass;
    public Sprite[] dressMass;
    public Sprite[] hairstyleMass;
    public Sprite[] eyesMass;
    public Sprite[] bottomMass;
    public Sprite[] accessoriesMass;

    public  AudioClip[] DamageAudioClips;
    public  AudioClip DeadAudioClip;
    public void StartCharacterGeneration()
    {
        Singleton<UIManager>.instance.UpdateEnemyName(EnemyName);
        // Each part is drawn independently, so any combination of parts can appear.
        body.sprite = bodyMass[Random.Range(0, bodyMass.Length)];
        dress.sprite = dressMass[Random.Range(0, dressMass.Length)];
        bottom.sprite = bottomMass[Random.Range(0, bottomMass.Length)];
        hairstyle.sprite = hairstyleMass[Random.Range(0, hairstyleMass.Length)];
        eyes.sprite = eyesMass[Random.Range(0, eyesMass.Length)];
        accessories.sprite = accessoriesMass[Random.Range(0, accessoriesMass.Length)];
    }
    public void StartEyes()
    {
        
    }
}
