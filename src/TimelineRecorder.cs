/*
 * Appends a timeline item for each successful command execution, stamped with the current day and
 * turn and with the burst and rare flags.
 */
using UnityEngine;

public class TimelineRecorder : MonoBehaviour
{
    [SerializeField]
    private GameProgress progress;

    public void Record(EventContext context)
    {
        if (context.command == null)
        {
            return;
        }

        //成功時のみ
        if (!context.judgeResult.success)
        {
            return;
        }

        // Failures return early, so success is always true in stored items.
        progress.Timeline.Add(
            new BurstTimelineItem
            {
                day = context.turn.CurrentDay,

                turn = context.turn.CurrentTurn,

                command = context.command,

                success = context.judgeResult.success,

                burst = context.burst.IsBurst,

                rare = context.rareTriggered
            }
        );
    }
}
