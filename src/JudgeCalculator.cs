/*
 * Computes a command's success chance as a whole percentage by adding a base rate and a series of
 * bonuses and penalties read from the context's command, target parameters, target state, burst
 * manager and tags, then clamping the total to 5 through 95. Each term reads context fields
 * directly, so the command, target and burst must be set before calling. JudgeService turns the
 * result into a roll.
 */
using UnityEngine;
public static class JudgeCalculator
{
    public static int CalculateSuccessRate(EventContext context)
    {
        int rate = 0;
        // 基本難易度
        rate += BaseRate(context);

        // 信頼補正
        rate += TrustBonus(context);

        // 催眠補正
        rate += HypnosisBonus(context);

        // 電圧補正
        rate += VoltageBonus(context);

        // アラート補正
        rate += AlertPenalty(context);

        // バースト
        rate += BurstBonus(context);

        // 衣装補正
        rate += CostumeBonus(context);

        // ポーズ補正
        rate += PoseBonus(context);

        // 見た目補正
        rate += FocusBonus(context);

        // Tag補正
        rate += TagBonus(context);

        // Clamping happens only once, on the sum, so single terms can push the total outside the
        // range first; e.g. base 90 plus trust 12 gives 102, which becomes 95.
        return ClampRate(rate);
    }

    static int BaseRate(EventContext context)
    {
        return context.command.baseSuccessRate;
    }

    static int TrustBonus(EventContext context)
    {
        // Each trust point above the requirement adds 0.20 and each point short subtracts 0.50,
        // capped to -20..+12; e.g. 30 over gives +6 and 10 short gives -5.
        return ParameterBonus(
            context.target.parameter.Trust,
            context.command.requiredTrust,
            0.20f,
            0.50f,
            -20,
            12
        );
    }
    static int HypnosisBonus(EventContext context)
    {
        // Only the min of the hypnosis requirement is used as the threshold.
        return ParameterBonus(
            context.target.parameter.Hypnosis,
            context.command.requiredHypnosis.min,
            0.15f,
            0.40f,
            -15,
            12
        );
    }

    static int VoltageBonus(EventContext context)
    {
        return ParameterBonus(
            context.target.parameter.Voltage,
            context.command.requiredVoltage,
            0.10f,
            0.20f,
            -10,
            8
        );
    }
    /// <summary>
    /// Scales the gap between current and required, using a separate scale for shortfalls, rounds
    /// to an int and clamps. E.g. voltage 90 against 50: diff 40 times 0.10 gives 4, inside -10..8.
    /// </summary>
    static int ParameterBonus(
    int current,
    int required,
    float positiveScale,
    float negativeScale,
    int min,
    int max)
    {
        int diff = current - required;

        float scale = diff >= 0
            ? positiveScale
            : negativeScale;

        int result = Mathf.RoundToInt(diff * scale);

        return Mathf.Clamp(result, min, max);
    }

    static int AlertPenalty(EventContext context)
    {
        // Half the alert value, rounded, is subtracted with no clamp; alert 30 costs 15.
        return -Mathf.RoundToInt(
            context.target.parameter.Alert * 0.5f
        );
    }

    static int BurstBonus(EventContext context)
    {
        // A flat +10 while a burst is active.
        if (!context.burst.IsBurst)
        {
            return 0;
        }

        return 10;
    }

    static int CostumeBonus(EventContext context)
    {
        // An empty requirement list gives no bonus rather than counting as a match; a matching
        // costume gives +5, a pose +3 and a focus +3.
        if (context.command.requiredCostumes.Count == 0)
        {
            return 0;
        }

        if (!context.command.requiredCostumes.Contains(
            context.target.state.costume))
        {
            return 0;
        }

        return 5;
    }

    static int PoseBonus(EventContext context)
    {
        if (context.command.requiredPoses.Count == 0)
        {
            return 0;
        }

        if (!context.command.requiredPoses.Contains(
            context.target.state.pose))
        {
            return 0;
        }

        return 3;
    }

    static int FocusBonus(EventContext context)
    {
        if (context.command.requiredFocus.Count == 0)
        {
            return 0;
        }

        if (!context.command.requiredFocus.Contains(
            context.target.state.camera))
        {
            return 0;
        }

        return 3;
    }

    static int TagBonus(EventContext context)
    {
        int total = 0;
        foreach (var tag in context.command.Tags)
        {
            total += GetTagBonus(tag, context);
        }
        // Tag bonuses add up but are capped at +10; e.g. two Hypnosis tags and one Cute give 13,
        // reduced to 10. Each tag gives 0, 3 or 5, so the total is never negative.
        return Mathf.Min(total, 10);
    }

    static int GetTagBonus(
    CommandTagData tag,
    EventContext context)
    {
        // Matching uses exact, case-sensitive tagId strings; any other id gives 0.
        switch (tag.tagId)
        {
            case "Cute":
                return 3;

            case "Hypnosis":
                return 5;

            default:
                return 0;
        }
    }

    static int ClampRate(int rate)
    {
        return Mathf.Clamp(rate, 5, 95);
    }
}
