// Stand-in for the Unity engine: RenderTargetIdentifier.
namespace UnityEngine.Rendering;

public struct RenderTargetIdentifier
{
    public RenderTargetIdentifier(BuiltinRenderTextureType type)
    {
        this.type = type;
        texture = null;
    }

    public RenderTargetIdentifier(Texture texture)
    {
        type = BuiltinRenderTextureType.None;
        this.texture = texture;
    }

    public BuiltinRenderTextureType type { get; }

    public Texture texture { get; }

    public static implicit operator RenderTargetIdentifier(BuiltinRenderTextureType type) => new RenderTargetIdentifier(type);
    public static implicit operator RenderTargetIdentifier(Texture texture) => new RenderTargetIdentifier(texture);
    public override string ToString() => texture != null ? texture.name : type.ToString();
}
