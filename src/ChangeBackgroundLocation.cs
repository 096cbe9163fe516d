/*
 * Sets the background sprite from the player's zone at start, with one sprite for every two zones.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeBackgroundLocation : MonoBehaviour
{
    public PlayerStats PlayerStats;
    public Image Background;
    public Sprite[] BackgroundMass;
    public void Start()
    {
        UpdateBackground(PlayerStats.NumZone_1);
    }
    public void UpdateBackground(int NumZone)
    {
        // Integer division pairs zones, so zones 4 and 5 both use index 2; an index past the end
        // uses the last sprite, so zone 20 with four sprites uses index 3.
        NumZone = NumZone/2;
        if (NumZone >= BackgroundMass.Length)
        {
            Background.sprite = BackgroundMass[BackgroundMass.Length-1];
        }
        else
        {
            Background.sprite = BackgroundMass[NumZone];
        } 
    }
}
