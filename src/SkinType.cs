/// <summary>
/// Skin identifiers; the skin table's Type column is parsed into these names.
/// </summary>
public enum SkinType
{
    FalconStandard,
    FalconGold,
    RavenStandard,
    RavenNeon,
}
