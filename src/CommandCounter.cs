/*
 * Keeps per-command statistics in a dictionary keyed by CommandData, creating each entry lazily
 * the first time a command is looked up. Each Add method fetches or creates the entry through Get,
 * bumps one counter, and raises OnChanged with the command and its statistics object so listeners
 * such as UI can redraw. Success and failure also update running totals across all commands, while
 * execute, burst and rare counts are kept only per command.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Commandごとの統計情報を管理する。
/// 
/// 管理対象:
/// - 実行回数
/// - 成功回数
/// - 失敗回数
/// - バースト回数
/// - Rare回数
/// 
/// CommandLogは履歴保存先、
/// CommandCounterは統計管理先として分離する。
/// </summary>
public class CommandCounter
{
    /// <summary>
    /// Dictionary rejects null keys, so passing a null command to Get or any Add method throws.
    /// </summary>
    private readonly Dictionary<CommandData, CommandStatistics> data = new();

    /// <summary>
    /// 全体成功回数
    /// </summary>
    public int SuccessCount { get; internal set; }

    /// <summary>
    /// 全体失敗回数
    /// </summary>
    public int FailureCount { get; internal set; }

    /// <summary>
    /// 統計更新時に通知する。
    /// UI更新処理などに使用する。
    /// </summary>
    public event Action<CommandData, CommandStatistics> OnChanged;

    /// <summary>
    /// 指定Commandの統計情報を取得する。
    /// 未登録の場合は新規作成して返す。
    /// </summary>
    public CommandStatistics Get(CommandData command)
    {
        // Get has a side effect: even reading an unseen command adds a zeroed entry, so GetAll
        // later lists every command ever queried, not only ones that ran.
        if (!data.TryGetValue(command, out CommandStatistics stat))
        {
            stat = new CommandStatistics();
            data.Add(command, stat);
        }

        return stat;
    }

    /// <summary>
    /// Commandが実行されたことを記録する。
    /// 成功/失敗とは別に、実行回数として加算する。
    /// </summary>
    public void AddExecute(CommandData command)
    {
        CommandStatistics stat = Get(command);

        stat.ExecuteCount++;

        OnChanged?.Invoke(command, stat);
    }

    /// <summary>
    /// Commandの成功を記録する。
    /// Command単位と全体の両方に加算する。
    /// </summary>
    public void AddSuccess(CommandData command)
    {
        CommandStatistics stat = Get(command);

        stat.SuccessCount++;

        // Only success and failure feed the global totals; AddExecute does not, so SuccessCount
        // plus FailureCount need not equal the sum of ExecuteCount.
        SuccessCount++;

        OnChanged?.Invoke(command, stat);
    }

    /// <summary>
    /// Commandの失敗を記録する。
    /// Command単位と全体の両方に加算する。
    /// </summary>
    public void AddFailure(CommandData command)
    {
        CommandStatistics stat = Get(command);

        stat.FailureCount++;

        FailureCount++;

        OnChanged?.Invoke(command, stat);
    }

    /// <summary>
    /// Commandのバースト発動を記録する。
    /// </summary>
    public void AddBurst(CommandData command)
    {

        CommandStatistics stat = Get(command);

        stat.BurstCount++;

        OnChanged?.Invoke(command, stat);

    }

    /// <summary>
    /// Commandのレア演出発動を記録する。
    /// </summary>
    public void AddRare(CommandData command)
    {
        CommandStatistics stat = Get(command);

        stat.RareCount++;

        OnChanged?.Invoke(command, stat);
    }



    /// <summary>
    /// 現在の統計一覧を取得する。
    /// 
    /// 中身は参照共有だが、辞書本体はコピーする。
    /// 外側から勝手に追加/削除されないようにするため。
    /// </summary>
    public Dictionary<CommandData, CommandStatistics> GetAll()
    {
        return new Dictionary<CommandData, CommandStatistics>(data);
    }

}
