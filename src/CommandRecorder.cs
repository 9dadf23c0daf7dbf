/*
 * Updates the shared command counter for one executed command. It always adds one execution, then
 * exactly one of success or failure based on the judge result. It also adds rare and burst counts
 * when those flags are set. Contexts without a command are skipped entirely.
 */
using UnityEngine;

public class CommandRecorder : MonoBehaviour
{
    [SerializeField]
    private GameProgress progress;

    public void Record(
        EventContext context)
    {
        if (context.command == null)
        {
            return;
        }

        CommandCounter counter =
            progress.CommandCounter;

        counter.AddExecute(
            context.command);

        if (context.judgeResult.success)
        {
            counter.AddSuccess(
                context.command);
        }
        else
        {
            counter.AddFailure(
                context.command);
        }

        // Rare and burst are counted independently of success, so a failed command can still add
        // to them.
        if (context.rareTriggered)
        {
            counter.AddRare(
                context.command);
        }

        //Burst
        if (context.burst.IsBurst)
        {
            counter.AddBurst(
                context.command);
        }
    }
}
