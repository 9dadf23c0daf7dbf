/// <summary>
/// Two motion play modes; Force is zero and so the default, not Normal.
/// </summary>
public enum Live2DMotionPlayMode
{
    Force,
    Normal
}
