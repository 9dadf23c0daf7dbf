/*
 * Scene component that bundles the target's parameter values and its state.
 */
using UnityEngine;

public class TargetStatus : MonoBehaviour
{
    public TargetParameter parameter;
    public TargetState state;
}
