/*
 * Looks up a sprite by atlas key and sprite name; only the key "UI" is mapped, so any other key
 * returns null.
 */
using UnityEngine.U2D;
using UnityEngine;

public class AtlasManager : MonoBehaviour
{
    public SpriteAtlas UI;

    public Sprite TakeSprite(string NameAtlas,string NameSprite) {
        Sprite Sprite=null;
        switch (NameAtlas) {
            case ("UI"):
                Sprite = UI.GetSprite(NameSprite);
                break;
        }
        return Sprite;
    }
}
