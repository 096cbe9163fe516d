/*
 * Loads the Heroes, Skills, Pet, Spelles and localization XML text assets from Resources in Awake
 * and parses each into an XDocument held in a public field. The localization file is chosen by
 * PlayerSave.Language and can be reloaded through SwitchLanguage.
 */
using System.Xml.Linq;
using UnityEngine;

public class XMLManager : Singleton<XMLManager> 
{
    TextAsset DocLoad;
    public XDocument Heroes = new XDocument();
    public XDocument Skills = new XDocument();
    public XDocument Pets = new XDocument();
    public XDocument Spelles = new XDocument();
    public XDocument Localization = new XDocument();
    public PlayerStats PlayerSave;
    void Awake() 
    {
        DocLoad = (TextAsset)Resources.Load ("XML/Heroes", typeof(TextAsset));
        Heroes =  XDocument.Parse (DocLoad.text);
        DocLoad = (TextAsset)Resources.Load ("XML/Skills", typeof(TextAsset));
        Skills =  XDocument.Parse (DocLoad.text);
        DocLoad = (TextAsset)Resources.Load ("XML/Pet", typeof(TextAsset));
        Pets =  XDocument.Parse (DocLoad.text);
        DocLoad = (TextAsset)Resources.Load ("XML/Spelles", typeof(TextAsset));
        Spelles =  XDocument.Parse (DocLoad.text);
        SwitchLanguage();
    }
    public void SwitchLanguage()
    {
        // Language 'EN' loads XML/Localization_EN; PlayerSave must be set before Awake runs.
        DocLoad = (TextAsset)Resources.Load ("XML/Localization_"+PlayerSave.Language, typeof(TextAsset));
        Localization =  XDocument.Parse (DocLoad.text);
    }
}
