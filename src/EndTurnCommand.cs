/*
 * Does nothing itself and calls onComplete at once, so the event continues immediately.
 */
using UnityEngine;

[CreateAssetMenu(menuName="Game/EventCommands/End Turn")]
public class EndTurnCommand:EventCommand
{
    public override void Execute(EventContext context, System.Action onComplete)
    {
        onComplete?.Invoke();
    }
}
