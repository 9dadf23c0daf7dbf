/// <summary>
/// Commandごとの統計情報
/// 
/// 成功回数や失敗回数などを保持する
/// CommandLogは履歴管理
/// CommandCounterは集計管理と役割を分離
/// </summary>
[System.Serializable]
public class CommandStatistics
{
    /// <summary>
    /// 実行回数
    /// </summary>
    public int ExecuteCount;

    /// <summary>
    /// 成功回数
    /// </summary>
    public int SuccessCount;

    /// <summary>
    /// 失敗回数
    /// </summary>
    public int FailureCount;

    /// <summary>
    /// バースト回数
    /// </summary>
    public int BurstCount;

    /// <summary>
    /// Rare回数
    /// </summary>
    public int RareCount;
}
