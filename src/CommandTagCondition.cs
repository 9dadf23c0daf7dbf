/*
 * Condition asset that runs the inherited numeric comparison on the progress counter's count for
 * one command tag, and Initialize sets that tag from code.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Reaction/Conditions/Command Tag")]
public class CommandTagCondition : ComparisonCondition
{

    [SerializeField]
    private CommandTagData tag;

    public override bool Match(EventContext context)
    {
        int count =
            context.progress.TagCounter.Get(tag);
        return Compare(count);
    }

    public void Initialize(CommandTagData tagData)
    {
        tag=tagData;
    }
}
