/// <summary>
/// Six comparison operators, Equal at zero through LessOrEqual at five.
/// </summary>
public enum ComparisonOperator
{
    Equal,
    NotEqual,
    Greater,
    GreaterOrEqual,
    Less,
    LessOrEqual
}
