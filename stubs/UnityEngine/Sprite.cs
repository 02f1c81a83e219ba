// Stand-in for the Unity engine: Sprite.
namespace UnityEngine;

public sealed class Sprite : Object
{
    private Sprite()
    {
    }

    public Texture2D texture { get; private set; }
    public Rect rect { get; private set; }
    public Vector2 pivot { get; private set; }

    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
    {
        Sprite sprite = new Sprite();
        sprite.texture = texture;
        sprite.rect = rect;
        sprite.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
        sprite.name = texture != null ? texture.name : "";
        return sprite;
    }
}
