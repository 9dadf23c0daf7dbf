/*
 * Base for conditions that pass when a bool taken from the context equals the serialized expected
 * value.
 */
using UnityEngine;

public abstract class BoolCondition : ConditionBase
{
    [SerializeField]
    protected bool expected = true;
    protected bool Compare(bool value)
    {
        return value == expected;
    }

    public void SetExpected(bool expected)
    {
        this.expected = expected;
    }
}
