/*
 * Base asset for event steps; Execute must invoke onComplete or EventRunner never moves on.
 */
using System;
using UnityEngine;

public abstract class EventCommand : ScriptableObject
{
    public abstract void Execute(EventContext context, Action onComplete);
}
