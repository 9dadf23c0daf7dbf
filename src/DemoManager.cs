/*
 * Decides when the demo stops. IsDemo is always true, so ShouldEndDemo reports true once the
 * context's current day reaches the end day, which is 3 by default. It also exposes the sequence
 * to play at that point.
 */
using UnityEngine;

public class DemoManager : MonoBehaviour
{
    [Header("Demo Settings")]
    [SerializeField]
    private int demoEndDay=3;

    [SerializeField]
    private EventSequence demoEndSequence;

    public bool IsDemo
    {
        get
        {
            return true;
        }
    }

    public bool ShouldEndDemo(EventContext context)
    {
        if(!IsDemo)
        {
            return false;
        }

        return context.turn.CurrentDay>=demoEndDay;
    }

    public EventSequence DemoEndSequence=>demoEndSequence;
}
