// Stand-in for the Unity engine: sprite atlases (UnityEngine.U2D). The art is missing: every sprite is a blank placeholder.
namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        public Sprite GetSprite(string name) => new Sprite { name = name };
    }
}
