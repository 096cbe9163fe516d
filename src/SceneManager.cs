/*
 * Holds inspector-assigned references to the game's managers, so objects such as reward coins can
 * reach them through one component. Its name hides Unity's scene loader, which PlayerStats
 * therefore calls by its full namespace name.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Advertisements;

public class SceneManager : MonoBehaviour
{
    public SceneStats SceneStats;
    public PlayerStats PlayerStats;
    public UIManager UIManager;
    public XMLManager XMLManager;
    public AtlasManager AtlasManager;
    public Localization Localization;
    public BackgroundAudio BackgroundAudio;
    public StatisticsUpdate StatisticsUpdate;
    public ChangeBackgroundLocation ChangeBackgroundLocation;
    public DamageValue DamageValue;
    public ADS ADS;
    public Touch Touch;
}
