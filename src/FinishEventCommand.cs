/*
 * Only calls onComplete, so the runner moves straight on to the next step.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Game/EventCommands/FinishEvent")]
public class FinishEventCommand : EventCommand
{
    public override void Execute(EventContext context, Action onComplete)
    {
        onComplete?.Invoke();
    }
}
