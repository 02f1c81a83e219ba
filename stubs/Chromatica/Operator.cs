// Stands in for Chromatica Studio's (asset store) colour operator asset; ChromaticaStudio only lists them.
using UnityEngine;

namespace Chromatica.Operators
{
    public class Operator : ScriptableObject
    {
    }
}
