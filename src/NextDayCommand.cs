/*
 * Ends the current day through the global flow manager, then calls onComplete.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Game/EventCommands/NextDay")]
public class NextDayCommand : EventCommand
{
    public override void Execute(EventContext context, Action onComplete)
    {
        GameFlowManager.Instance.DayEnd();

        onComplete?.Invoke();
    }
}
