/*
 * Condition asset that looks up the statistics for one command in the progress counter, picks one
 * count by the serialized statistic type, and hands it to the inherited numeric comparison.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Reaction/Conditions/Command Counter")]
public class CommandCounterCondition : ComparisonCondition
{
    [SerializeField]
    private CommandData command;

    [SerializeField]
    private CommandStatisticType statistic;
    public override bool Match(EventContext context)
    {
        CommandStatistics stats =
        context.progress.CommandCounter.Get(command);

            // An unknown statistic type reads as 0, so the comparison then runs against zero
            // instead of failing.
            int value = statistic switch
            {
                CommandStatisticType.Execute => stats.ExecuteCount,
                CommandStatisticType.Success => stats.SuccessCount,
                CommandStatisticType.Failure => stats.FailureCount,
                CommandStatisticType.Burst => stats.BurstCount,
                CommandStatisticType.Rare => stats.RareCount,
                _ => 0
            };

            return Compare(value);
    }
}
