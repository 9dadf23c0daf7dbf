/*
 * Computes the success rate, rolls 0 to 99, and counts success when the roll is below the rate.
 */
using UnityEngine;

public static class JudgeService
{
    public static JudgeResult Judge(EventContext context)
    {
        int rate = JudgeCalculator.CalculateSuccessRate(context);

        // The int overload of Random.Range excludes its max, so rate 60 succeeds on 60 of 100
        // possible rolls.
        int roll = Random.Range(0, 100);

        return new JudgeResult
        {
            successRate = rate,
            roll = roll,
            success = roll < rate
        };
    }
}
