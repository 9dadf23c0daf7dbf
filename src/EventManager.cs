/*
 * A static-instance front end that forwards event playback to EventRunner, taking either a
 * sequence or a single event.
 */
using UnityEngine;
using System;

public class EventManager : MonoBehaviour
{
    public static EventManager Instance;

    private void Awake()
    {
        // Instance is set in Awake, so the most recently awakened manager wins.
        Instance = this;
    }


    /// <summary>
    /// ⭐工程中心
    /// </summary>
    public void Play(
        EventSequence sequence,
        EventContext context,
        Action onFinished = null)
    {
        // Only the sequence's executeEvent is played here; its other event slots are not started.
        EventRunner.Instance.Play(
            sequence.executeEvent,
            context,
            onFinished);
    }

    public void Play(
        EventData eventData,
        EventContext context,
        Action onFinished = null)
    {
        EventRunner.Instance.Play(
            eventData,
            context,
            onFinished);
    }
}
