/// <summary>
/// Three scenes in order, Title, Game and Result, valued zero to two.
/// </summary>
public enum SceneType
{
    Title,
    Game,
    Result
}
