// Stand-in for the Unity engine: CommandBuffer; the recorded commands are kept in Commands.
using System.Collections.Generic;

namespace UnityEngine.Rendering;

public class CommandBuffer
{
    public sealed class Command
    {
        public string Name;
        public Mesh Mesh;
        public Matrix4x4 Matrix;
        public Material Material;
        public RenderTargetIdentifier Source;
        public RenderTargetIdentifier Destination;
        public int Pass;
    }

    public CommandBuffer() => name = "";

    public string name { get; set; }

    public List<Command> Commands { get; } = new List<Command>();

    /// <summary>
    /// Each recorded command counts as a flat 64 bytes, not the real encoded size that Unity
    /// reports.
    /// </summary>
    public int sizeInBytes => Commands.Count * 64;
    public void Clear() => Commands.Clear();
    public void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material) => DrawMesh(mesh, matrix, material, 0, -1);

    public void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int submeshIndex, int shaderPass)
    {
        // The stub drops submeshIndex, while Unity draws only that submesh.
        Commands.Add(new Command { Name = "DrawMesh", Mesh = mesh, Matrix = matrix, Material = material, Pass = shaderPass });
    }

    public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest) => Blit(source, dest, null, -1);
    public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest, Material mat) => Blit(source, dest, mat, -1);

    public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest, Material mat, int pass)
    {
        Commands.Add(new Command { Name = "Blit", Source = source, Destination = dest, Material = mat, Pass = pass });
    }
}
