/// <summary>
/// One persistent effect type, AOV, which is zero and thus the default.
/// </summary>
public enum Live2DPersistentEffectType
{
    AOV
}
