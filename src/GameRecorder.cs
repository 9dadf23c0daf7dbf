/*
 * Passes one event context to the command, tag and timeline recorders, in that order. The whole
 * record is skipped when the context has no command, and each recorder also checks for a missing
 * command itself.
 */
using UnityEngine;

public class GameRecorder
    : MonoBehaviour
{
    [SerializeField]
    private CommandRecorder commandRecorder;

    [SerializeField]
    private TagRecorder tagRecorder;

    [SerializeField]
    private TimelineRecorder timelineRecorder;

    public void Record(
        EventContext context)
    {
        if (context.command == null)
        {
            return;
        }

        commandRecorder.Record(
            context
        );

        tagRecorder.Record(
            context
        );

        timelineRecorder.Record(
            context
        );
    }
}
