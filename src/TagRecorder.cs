/*
 * Adds one count to the tag counter for each non-null tag on the executed command. A missing tag
 * list adds nothing. Tags are counted on every execution, whether or not it succeeded.
 */
using UnityEngine;

public class TagRecorder : MonoBehaviour
{
    [SerializeField]
    private GameProgress progress;

    public void Record(EventContext context)
    {
        if (context.command == null)
        {
            return;
        }

        if (context.command.Tags == null)
        {
            return;
        }

        foreach (var tag in context.command.Tags)
        {
            if (tag == null)
            {
                continue;
            }

            // A tag listed twice on one command is counted twice.
            progress.TagCounter.Add(tag);
        }
    }
}
