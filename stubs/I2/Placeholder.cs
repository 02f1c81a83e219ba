// Stand-in for the I2 Localization asset: RetryScreen.cs imports its namespace and uses nothing from it.
namespace I2.Loc
{
    internal static class Placeholder
    {
    }
}
