/// <summary>
/// The event paths of the game's UI sounds, as set on the scene object.
/// </summary>
public class FRAudioLibrary : MelriLor.Core.Singleton<FRAudioLibrary>
{
    /// <summary>
    /// Every field here is a public string event path with the same AudioEvent(true, false)
    /// attribute. Because they are serialized fields of a scene object, the values written in code
    /// are only defaults, and whatever the scene stores is what gets used.
    /// </summary>
    [AudioEvent(true, false)]
    public string ExperienceCounting = "SFX/UI/ExperienceCounting";
    [AudioEvent(true, false)]
    public string CoinCounting = "SFX/UI/CoinCounting";
    [AudioEvent(true, false)]
    public string DistanceCounting = "SFX/UI/DistanceCounting";
    [AudioEvent(true, false)]
    public string StartButtonPress = "SFX/UI/StartButtonPress";
    [AudioEvent(true, false)]
    public string MissionsComplete = "SFX/UI/MissionsComplete";
    [AudioEvent(true, false)]
    public string Continue = "SFX/UI/Continue";
    [AudioEvent(true, false)]
    public string CancelContinue = "SFX/UI/CancelContinue";
    [AudioEvent(true, false)]
    public string RetryFlash = "SFX/UI/RetryFlash";
    [AudioEvent(true, false)]
    public string CurrencyConvertButton = "SFX/UI/CurrencyConvertButton";
    [AudioEvent(true, false)]
    public string CantAfford = "SFX/UI/CantAfford";
    [AudioEvent(true, false)]
    public string Purchase = "SFX/UI/Purchase";
}
