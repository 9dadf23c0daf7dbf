/// <summary>
/// One play mode, Normal, which is zero and thus the default.
/// </summary>
public enum DialoguePlayMode
{
    Normal
}
