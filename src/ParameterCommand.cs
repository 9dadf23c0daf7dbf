/*
 * Applies a parameter change through the global ParameterManager instance rather than the context,
 * then completes immediately.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Game/EventCommands/Parameter")]
public class ParameterCommand : EventCommand
{
    public ParameterChange change;

    public override void Execute(EventContext context, Action onComplete)
    {
        ParameterManager.Instance.Apply(change);

        onComplete?.Invoke();
    }
}
