/// <summary>
/// Declares no named values, so default(MessageType) is the unnamed value zero.
/// </summary>
public enum MessageType
{
}
