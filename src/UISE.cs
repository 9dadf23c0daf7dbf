/// <summary>
/// Two values, Click at zero and Hover at one.
/// </summary>
public enum UISE
{
    Click,
    Hover
}
