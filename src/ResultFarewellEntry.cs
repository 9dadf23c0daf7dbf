/// <summary>
/// One serializable farewell line, edited as multi-line text. Its text may contain {Key}
/// placeholders that the recognition manager resolves.
/// </summary>
[System.Serializable]
public class ResultFarewellEntry
{
    [UnityEngine.TextArea]
    public string text;
}
