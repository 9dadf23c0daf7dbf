/// <summary>
/// Declares no named values, so default(CostumeType) is the unnamed value zero.
/// </summary>
public enum CostumeType
{
}
