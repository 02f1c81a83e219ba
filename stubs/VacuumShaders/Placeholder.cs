// Stand-in for the VacuumShaders Flow asset: CoinManager.cs imports its namespace and uses nothing from it.
namespace VacuumShaders.Flow
{
    internal static class Placeholder
    {
    }
}
