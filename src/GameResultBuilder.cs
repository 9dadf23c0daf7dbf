/*
 * Turns the end-of-game event context into a fresh GameResultData. It copies parameters, counters,
 * burst history and the timeline, then derives summary figures. Build runs the steps in a fixed
 * order, and BuildSummary reads the same context counters as the copy steps before it.
 */
using UnityEngine;

public static class GameResultBuilder
{
    /// <summary>
    /// The context must have turn, progress, target and burst set; the steps read each of them.
    /// </summary>
    public static GameResultData Build(
        EventContext context)
    {
        GameResultData result =
            new GameResultData();

        BuildBasic(
            result,
            context
        );

        BuildParameter(
            result,
            context
        );

        BuildCommand(
            result,
            context
        );

        BuildTag(
            result,
            context
        );

        BuildBurst(
            result,
            context
        );

        BuildFavoriteBurstCommand(
            result,
            context
        );

        BuildSummary(
            result,
            context
        );

        BuildEnding(
            result
        );

        return result;
    }

    private static void BuildBasic(
        GameResultData result,
        EventContext context)
    {
        result.totalDay =
            context.turn.CurrentDay;

        // Success and failure totals are read straight from the counter, not recounted from
        // per-command statistics.
        result.successCount =
            context.progress.CommandCounter
                .SuccessCount;

        result.failureCount =
            context.progress.CommandCounter
                .FailureCount;
    }

    private static void BuildParameter(
        GameResultData result,
        EventContext context)
    {
        TargetParameter parameter =
            context.target.parameter;

        result.trust =
            parameter.Trust;

        result.hypnosis =
            parameter.Hypnosis;

        result.voltage =
            parameter.Voltage;

        result.alert =
            parameter.Alert;
    }

    private static void BuildSummary(
        GameResultData result,
        EventContext context)
    {
        result.totalDay =
            context.turn.CurrentDay;

        result.burstCount =
            context.burst.History.Count;

        // burstTargetCount sums the executions of every command with at least one tag.
        // specialCount sums those of Special-category commands. A command that is both tagged and
        // Special adds to both.
        int burstTargetCount = 0;

        int specialCount = 0;

        foreach (var pair
            in context.progress.CommandCounter.GetAll())
        {
            CommandData command =
                pair.Key;

            CommandStatistics stat =
                pair.Value;

            //★Burstタグ付き
            if (command.Tags.Count > 0)
            {
                burstTargetCount +=
                    stat.ExecuteCount;
            }

            //特殊
            if (command.category ==
                CommandCategory.Special)
            {
                specialCount +=
                    stat.ExecuteCount;
            }
        }

        result.burstTagCommandCount =
            burstTargetCount;

        result.specialCommandCount =
            specialCount;

        // Example: 3 bursts with 8 tagged and 2 special executions gives 3 / 10 = 0.3. A zero
        // divisor sets the rate to 0 instead of dividing.
        int divisor =
            burstTargetCount +
            specialCount;

        if (divisor == 0)
        {
            result.burstRate = 0f;
        }
        else
        {
            result.burstRate =
                (float)result.burstCount
                / divisor;
        }
    }

    private static void BuildFavoriteBurstCommand(
        GameResultData result,
        EventContext context)
    {
        // Starting at -1 lets a tagged command with zero executions still become the favorite. The
        // strict greater-than keeps the first command met on a tie, in the counter's enumeration
        // order. If no command has tags, favoriteBurstCommand stays null.
        int maxUse = -1;

        foreach (var pair
            in context.progress.CommandCounter.GetAll())
        {
            CommandData command =
                pair.Key;

            CommandStatistics stat =
                pair.Value;

            //タグ付き？
            if (command.Tags.Count == 0)
            {
                continue;
            }

            if (stat.ExecuteCount > maxUse)
            {
                maxUse =
                    stat.ExecuteCount;

                result.favoriteBurstCommand =
                    command;
            }
        }
    }

    private static void BuildCommand(
        GameResultData result,
        EventContext context)
    {
        foreach (var pair
            in context.progress.CommandCounter.GetAll())
        {
            // Dictionary.Add throws on a duplicate key, so this relies on the result's dictionary
            // starting empty, as Build creates it.
            result.commandStatistics.Add(
                pair.Key,
                pair.Value
            );
        }
    }

    private static void BuildTag(
        GameResultData result,
        EventContext context)
    {
        foreach (var pair
            in context.progress.TagCounter.GetAll())
        {
            result.tagCounts.Add(
                pair.Key,
                pair.Value
            );
        }
    }

    private static void BuildBurst(
        GameResultData result,
        EventContext context)
    {
        // Copies the history items and the timeline of successful commands into the result's own
        // lists.
        result.burstHistory.AddRange(
            context.burst.History
        );
        result.burstTimeline.AddRange(context.progress.Timeline);

        // burstCount here equals the history length; BuildSummary sets it again from the same
        // history.
        result.burstCount =
            result.burstHistory.Count;
    }

    private static void BuildEnding(GameResultData result)
    {
    }
}
