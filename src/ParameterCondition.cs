/*
 * A condition that reads one of the target's four parameters from the context's parameter manager
 * and compares it with the configured operator and value.
 */
using UnityEngine;

/// <summary>
/// パラメータ比較条件
/// </summary>
[CreateAssetMenu(menuName = "Reaction/Conditions/Parameter")]
public class ParameterCondition : ComparisonCondition
{
    [SerializeField]
    private ParameterType parameter;

    /// <summary>
    /// Lets code build the condition at runtime, setting the parameter and the comparison in one
    /// call.
    /// </summary>
    public void Initialize(
    ParameterType parameter,
    ComparisonOperator comparison,
    int value)
    {
        this.parameter = parameter;
        SetCondition(comparison, value);
    }

    public override bool Match(EventContext context)
    {
        // Any other parameter type reads as 0, so e.g. GreaterOrEqual 0 would still match.
        int current = parameter switch
        {
            ParameterType.Trust => context.parameter.Target.parameter.Trust,
            ParameterType.Hypnosis => context.parameter.Target.parameter.Hypnosis,
            ParameterType.Voltage => context.parameter.Target.parameter.Voltage,
            ParameterType.Alert => context.parameter.Target.parameter.Alert,

            _ => 0
        };

        return Compare(current);
    }
}
