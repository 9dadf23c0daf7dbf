/*
 * Changes the Live2D pose through the context's controller and completes at once; if the
 * controller is missing it logs a warning and still completes, so the event is not left waiting.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Game/EventCommands/Pose")]
public class PoseCommand : EventCommand
{
    public PoseType pose;

    public override void Execute(EventContext context, Action onComplete)
    {
        // 安全チェック
        if (context.live2D == null)
        {
            Debug.LogWarning("PoseCommand : Live2DController is null.");

            onComplete?.Invoke();
            return;
        }

        context.live2D.ChangePose(pose);

        onComplete?.Invoke();
    }
}
