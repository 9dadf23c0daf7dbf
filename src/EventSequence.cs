/*
 * An asset bundling a sequence id, display text and event slots for several outcomes; EntryEvent
 * simply returns executeEvent.
 */
using UnityEngine;

[CreateAssetMenu(menuName="Game/Event Sequence")]
public class EventSequence : ScriptableObject
{
    [Header("基本情報")]
    public string sequenceId;

    public string displayName;

    [TextArea]
    public string description;

    [Header("イベント")]
    public EventData executeEvent;

    public EventData cancelEvent;

    public EventData timeoutEvent;

    public EventData completeEvent;

    public EventData successEvent;

    public EventData failureEvent;
    public EventData EntryEvent=>executeEvent;
}
