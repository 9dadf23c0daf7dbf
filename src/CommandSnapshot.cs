/*
 * Holds the command's id, display name, category and a separate tag list; only the list is new,
 * and the tag objects are shared with the command.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Burst発生時点のコマンド情報を固定保存する。
///
/// CommandDataを直接保存すると、
/// ScriptableObjectの参照変更・差し替え・削除で
/// 過去ログが破損する可能性があるため、
/// Snapshotとして値を保持する。
/// </summary>
[Serializable]
public class CommandSnapshot
{
    public string id;
    public string displayName;
    public CommandCategory category;

    public List<CommandTagData> tags = new List<CommandTagData>();
}
