/// <summary>
/// Two camera presets; None is zero and therefore the default value.
/// </summary>
public enum CameraPreset
{
    None,
    MinFace
}
