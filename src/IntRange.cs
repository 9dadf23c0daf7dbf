/*
 * Inclusive integer range, so Contains(5) is true for min 1 and max 5, and every value fails when
 * min exceeds max.
 */
using UnityEngine;

[System.Serializable]
public struct IntRange
{
    public int min;
    public int max;

    public IntRange(int min,int max)
    {
        this.min=min;
        this.max=max;
    }

    public bool Contains(int value)
    {
        return value>=min && value<=max;
    }
}
