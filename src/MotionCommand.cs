/*
 * Plays a named motion in Force mode on the global Live2D controller instance, not the context's,
 * and calls onComplete right after starting it.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Game/EventCommands/Motion")]
public class MotionCommand : EventCommand
{
    public string motionName;

    public override void Execute(EventContext context, Action onComplete)
    {
        Live2DController.Instance.PlayMotion(motionName, Live2DMotionPlayMode.Force);

        onComplete?.Invoke();
    }
}
