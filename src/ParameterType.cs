/// <summary>
/// Four parameter kinds, Trust through Alert, valued zero to three in order.
/// </summary>
public enum ParameterType
{
    Trust,
    Hypnosis,
    Voltage,
    Alert
}
