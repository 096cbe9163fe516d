/*
 * Picks one random clip at start and plays it only when the player's music setting is on;
 * BackgroundAudioActiv later plays or stops that same clip.
 */
using UnityEngine;
public class BackgroundAudio : MonoBehaviour
{
    public AudioSource AudioSource;
    public AudioClip[] audioClips;
    public SceneManager SceneManager;
    private PlayerStats PlayerStats;
    private void Start()
    {
        // PlayerStats is read from SceneManager, so SceneManager must be assigned before Start.
        PlayerStats = SceneManager.PlayerStats;
        AudioSource.clip = audioClips[Random.Range(0, audioClips.Length)];
        if (PlayerStats.Music)
        {
            BackgroundAudioActiv(true);
        }
    }
    public void BackgroundAudioActiv(bool value)
    {
        if (value)
        {
            AudioSource.Play();
        }
        else
        {
            AudioSource.Stop();
        }
    }
}
