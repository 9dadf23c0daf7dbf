using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Event/Event")]
public class EventData : ScriptableObject
{
    /// <summary>
    /// Branchから適用するイベントID
    /// 
    /// 例:
    /// BT_001
    /// BT_NG
    /// BT_RITE
    /// TARGET_GINKO
    /// </summary>
    public string eventId;

    /// <summary>
    /// イベント内コマンド列
    /// 
    /// 上から順番に実行する
    /// </summary>
    public List<EventCommand> commands;
}
