/*
 * Forces a burst through the parameter manager's burst object, then completes right away.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Game/EventCommands/ForceBurstCommand")]
public class ForceBurstCommand : EventCommand
{
    public override void Execute(EventContext context, Action onComplete)
    {
        context.parameter.Burst.ForceBurst();
        onComplete?.Invoke();
    }
}
