/// <summary>
/// Five statistic kinds, from Execute at zero up to Rare at four.
/// </summary>
public enum CommandStatisticType
{
    Execute,
    Success,
    Failure,
    Burst,
    Rare
}
