/// <summary>
/// Two burst checks, CanBurst at zero and IsBurst at one.
/// </summary>
public enum BurstCheckType
{
    CanBurst,
    IsBurst
}
