/// <summary>
/// Three audio categories, BGM, SE and Voice, valued zero through two.
/// </summary>
public enum AudioCategory
{
    BGM,
    SE,
    Voice
}
