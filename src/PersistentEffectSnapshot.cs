using System;
using System.Collections.Generic;

/// <summary>
/// 常時演出は日をまたいでも維持する。
///
/// 例:
/// AOV 有効で 1_1 終了
/// 1_2 へ遷移してもAOVを維持
/// </summary>
[Serializable]
public class PersistentEffectSnapshot
{
    /// <summary>
    /// Values per effect type; carried across day changes so effects remain active.
    /// </summary>
    public Dictionary<Live2DPersistentEffectType, bool> states
        = new Dictionary<Live2DPersistentEffectType, bool>();
}
