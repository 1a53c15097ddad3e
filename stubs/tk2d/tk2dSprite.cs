// Stand-in for 2D Toolkit's sprites (tk2dBaseSprite, tk2dSprite): a sprite is a name and a color, no art.
using UnityEngine;

public class tk2dSpriteDefinition
{
    public string name;
}

public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = Color.white;
    [SerializeField] private string _spriteName = "";

    public tk2dSpriteDefinition CurrentSprite
    {
        get { return new tk2dSpriteDefinition { name = _spriteName }; }
    }

    public void SetSprite(string spriteName)
    {
        _spriteName = spriteName;
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}
