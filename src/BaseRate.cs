/// <summary>
/// Declares an empty class with no fields or methods, so it carries no data or behavior.
/// </summary>
public class BaseRate
{
}
