/// <summary>
/// Single at zero and Additive at one, a type distinct from LoadSceneMode.
/// </summary>
public enum SceneLoadMode
{
    Single,
    Additive
}
