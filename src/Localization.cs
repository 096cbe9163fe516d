using UnityEngine;

/// <summary>
/// Gives the texts of the current language, from the localization document that XMLManager loaded.
/// </summary>
public class Localization : Singleton<Localization>
{
    public SceneManager SceneManager;

    public string TakeTextLocalization(string Section, string Key)
    {
        return SceneManager.XMLManager.Localization.Root.Element(Section).Element(Key).Value;
    }
}
