/*
 * Writes a key and value pair into the persistent root's recognition store, then completes.
 */
using System;
using UnityEngine;

/// <summary>
/// Recognitionへの書き出しを行うイベントコマンド。
/// </summary>
public class RecognitionSetCommand : EventCommand
{
    /// <summary>
    /// Both strings are passed to SetState as they are; nothing here checks them for null or empty.
    /// </summary>
    [SerializeField]
    private string key;

    [SerializeField]
    private string value;

    /// <summary>
    /// コード内から値を設定する場合の初期化メソッド。
    /// </summary>
    public void Initialize(string key, string value)
    {
        this.key = key;
        this.value = value;
    }

    public override void Execute(EventContext context, Action onComplete)
    {
        PersistentRoot.Instance.Recognition.SetState(key, value);
        onComplete?.Invoke();
    }
}
