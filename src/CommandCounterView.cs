using TMPro;

[System.Serializable]
public class CommandCounterView
{
    /// <summary>
    /// 対象コマンド
    /// </summary>
    public CommandData command;

    /// <summary>
    /// コマンド名表示
    /// </summary>
    public TMP_Text title;


    /// <summary>
    /// バースト回数
    /// </summary>
    public TMP_Text burstText;
}
