/// <summary>
/// One serializable row mapping a key in a given state to display text, found by
/// RecognitionDatabase.Resolve.
/// </summary>
[System.Serializable]
public class RecognitionEntry
{
    public string key;
    public string state;
    public string text;
}
