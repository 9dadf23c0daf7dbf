/// <summary>
/// Burstが発生したときの情報を保持する。
/// Dayが進み、途中セーブ・ロードしても残る前提のため、
/// 必要に応じてDay情報も含める。
/// </summary>
public class BurstInfo
{
    /// <summary>
    /// Copied command values at burst time, not a live command reference.
    /// </summary>
    public CommandSnapshot command;

    public int day;

    public int turn;

    /// <summary>
    /// 任意Burstかどうか。
    /// true の場合、Voltageが100に到達していなくても発動した。
    /// </summary>
    public bool wasForced;

    /// <summary>
    /// The burst's ordinal is kept here alongside day and turn.
    /// </summary>
    public int burstIndex;
}
