/*
 * Shows or hides the Live2D model through the context's controller and completes immediately.
 */
using System;
using UnityEngine;

public class Live2DVisibleCommand : EventCommand
{
    public bool visible;

    public override void Execute(
        EventContext context,
        Action onComplete)
    {
        context.live2D.SetVisible(visible);

        onComplete?.Invoke();
    }
}
