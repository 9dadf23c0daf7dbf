/*
 * Runs one event's commands in order, giving each command ExecuteNext as its completion callback,
 * so the chain advances only when a command calls back. When the list ends, a queued
 * context.nextEvent replaces the current event and restarts at index 0; otherwise Finish clears
 * state and invokes the caller's callback. Only one run at a time is allowed.
 */
using System;
using UnityEngine;

public class EventRunner : MonoBehaviour
{
    public static EventRunner Instance { get; private set; }

    EventData currentEvent;
    EventContext context;
    Action onFinished;

    int index;
    bool isRunning;

    void Awake()
    {
        Instance = this;
    }

    public void Play(
        EventData eventData,
        EventContext context,
        Action onFinished = null)
    {
        // A second Play while running is dropped with a warning, and its callback is never
        // invoked.
        if (isRunning)
        {
            Debug.LogWarning("Event already running.");
            return;
        }

        currentEvent = eventData;
        this.context = context;
        this.onFinished = onFinished;

        index = 0;
        isRunning = true;

        ExecuteNext();
    }

    void ExecuteNext()
    {
        if (currentEvent == null)
        {
            Finish();
            return;
        }

        if (index >= currentEvent.commands.Count)
        {
            // 次イベント予約あり
            if (context.nextEvent != null)
            {
                currentEvent = context.nextEvent;

                // Clearing nextEvent before continuing stops the same event from being chained
                // again when the new one ends.
                context.nextEvent = null;

                index = 0;

                ExecuteNext();

                return;
            }

            Finish();
            return;
        }

        var command = currentEvent.commands[index];
        // index is advanced before Execute so a command that calls back synchronously resumes at
        // the following command.
        index++;

        command.Execute(context, ExecuteNext);
    }
    void Finish()
    {
        isRunning = false;

        // Fields are cleared before the callback so the callback can start a new Play without
        // being rejected as already running.
        Action temp = onFinished;

        currentEvent = null;
        context = null;
        onFinished = null;

        temp?.Invoke();
    }
}
