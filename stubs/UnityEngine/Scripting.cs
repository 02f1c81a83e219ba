// Stand-in for the Unity engine: the namespace that FRButton.cs, UISlant.cs and UISlantScrambler.cs import.
namespace UnityEngine.Scripting
{
    internal static class Placeholder
    {
    }
}
