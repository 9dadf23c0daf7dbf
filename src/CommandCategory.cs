/// <summary>
/// One command category, Special, which is zero and thus the default.
/// </summary>
public enum CommandCategory
{
    Special
}
