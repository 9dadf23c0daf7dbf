/// <summary>
/// Three stage outcomes; Continue is zero and therefore the default value.
/// </summary>
public enum StageState
{
    Continue,
    NextDay,
    GameEnd
}
