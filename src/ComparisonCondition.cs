/*
 * Base for conditions that compare an integer from the game state against a fixed value with a
 * chosen operator. Subclasses implement Match by reading their own number and passing it to
 * Compare; the operator and value come from the inspector or from SetCondition.
 */
using UnityEngine;

/// <summary>
/// 数値比較を行うConditionの基底クラス
/// ParameterCondition / WaitTimeCondition で使用
/// </summary>
public abstract class ComparisonCondition : ConditionBase
{
    [SerializeField]
    protected ComparisonOperator comparison;

    [SerializeField]
    protected int value;

    /// <summary>
    /// 比較処理
    /// </summary>
    protected bool Compare(int target)
    {
        // The target is the left operand, so Greater means target > value; e.g. value 10 with
        // target 12 gives true. An undefined operator yields false.
        return comparison switch
        {
            ComparisonOperator.Equal => target == value,
            ComparisonOperator.NotEqual => target != value,
            ComparisonOperator.Greater => target > value,
            ComparisonOperator.GreaterOrEqual => target >= value,
            ComparisonOperator.Less => target < value,
            ComparisonOperator.LessOrEqual => target <= value,
            _ => false
        };
    }

    /// <summary>
    /// インスペクタ以外から条件設定したい場合
    /// </summary>
    public void SetCondition(
        ComparisonOperator comparison,
        int value)
    {
        this.comparison = comparison;
        this.value = value;
    }
}
