/*
 * An event command that asks the context's branch resolver for the event matching branchId, stores
 * it as the next event, and then reports completion.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Game/EventCommands/Branch")]
public class BranchEventCommand : EventCommand
{
    [SerializeField]
    public string branchId;

    public override void Execute(EventContext context, Action finished)
    {
        // Storing the result in nextEvent makes EventRunner switch to that event once the current
        // event's command list runs out.
        context.nextEvent = context.reaction.Resolve(branchId, context);
        finished?.Invoke();
    }
}
