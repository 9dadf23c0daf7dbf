/*
 * Scene component that resolves a branch id against its assigned database by the same first-match
 * rule as the database's own Resolve: list order, equal id, every condition passing, and null when
 * nothing fits.
 */
using UnityEngine;

public class BranchResolver : MonoBehaviour
{
    [SerializeField]
    private BranchDatabase database;

    public EventData Resolve(
            string id,
            EventContext context)
    {
        foreach (var entry in database.entries)
        {
            if (entry.id != id)
            {
                continue;
            }

            bool match = true;

            foreach (var condition in entry.conditions)
            {
                // The first failing condition stops the checks for this entry, and the scan moves
                // to the next entry.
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
