/// <summary>
/// Two poses; None is zero and therefore the default value.
/// </summary>
public enum PoseType
{
    None,
    Standing
}
