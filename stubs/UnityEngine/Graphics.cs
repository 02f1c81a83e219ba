// Stand-in for the Unity engine: Graphics; Blit draws nothing and is recorded in LastBlit.
namespace UnityEngine;

public class Graphics
{
    public sealed class BlitRecord
    {
        public Texture Source;
        public RenderTexture Destination;
        public Material Material;
        public int Pass;
    }

    public static BlitRecord LastBlit { get; internal set; }

    /// <summary>
    /// LastBlit and BlitCount are not part of Unity's Graphics; they exist only in this stub.
    /// </summary>
    public static int BlitCount { get; internal set; }

    public static void Blit(Texture source, RenderTexture dest) => Blit(source, dest, null, -1);
    public static void Blit(Texture source, RenderTexture dest, Material mat) => Blit(source, dest, mat, -1);

    public static void Blit(Texture source, RenderTexture dest, Material mat, int pass)
    {
        LastBlit = new BlitRecord { Source = source, Destination = dest, Material = mat, Pass = pass };
        BlitCount++;
    }
}
