/*
 * Abstract condition asset: subclasses implement Match, and MatchCondition flips that result when
 * invert is set.
 */
using UnityEngine;

/// <summary>
/// Reactionで利用する条件のベースクラス
/// </summary>
public abstract class ConditionBase : ScriptableObject
{
    [SerializeField]
    private bool invert;

    /// <summary>
    /// 条件判定
    /// </summary>
    public abstract bool Match(EventContext context);

    /// <summary>
    /// Invert考慮済み判定
    /// </summary>
    public bool MatchCondition(EventContext context)
    {
        // Calling Match directly skips the invert flag, so callers need MatchCondition to honor
        // it.
        bool result = Match(context);

        return invert
            ? !result
            : result;
    }

    public void SetInvert(bool invert)
    {
        this.invert = invert;
    }
}
