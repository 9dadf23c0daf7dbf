/*
 * Asset holding branch entries, where Resolve returns the event data of the first entry in list
 * order whose id matches and whose conditions all hold, or null when none fits.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Branch/BranchDatabase")]
public class BranchDatabase : ScriptableObject
{
    [SerializeField]
    public List<BranchEntry> entries;

    /// <summary>
    /// Priority is not consulted here, and an entry with an empty condition list matches whenever
    /// its id does.
    /// </summary>
    public EventData Resolve(
    string id,
    EventContext context)
    {
        foreach (var entry in entries)
        {
            if (entry.id != id)
            {
                continue;
            }

            bool match = true;

            foreach (var condition in entry.conditions)
            {
                if (!condition.MatchCondition(context))
                {
                    match = false;
                    break;
                }
            }

            if (match)
            {
                return entry.eventData;
            }
        }

        return null;
    }
}
