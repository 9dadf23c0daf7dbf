/*
 * Three event commands that forward to the context's effect manager: fade in, fade out and wait.
 * Each passes its float setting along with the finished callback, so the runner advances only when
 * the effect manager calls back, unlike commands that complete immediately.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Game/EventCommands/Effect/FadeIn")]
public class FadeInCommand : EventCommand
{
    public float duration = 0.5f;

    public override void Execute(EventContext context, Action finished)
    {
        context.effect.FadeIn(duration, finished);
    }
}
[CreateAssetMenu(menuName = "Game/EventCommands/Effect/FadeOut")]
public class FadeOutCommand : EventCommand
{
    public float duration = 0.5f;

    public override void Execute(EventContext context, Action finished)
    {
        context.effect.FadeOut(duration, finished);
    }
}
/// <summary>
/// CreateAssetMenuAttribute is the full name of the same attribute the other two commands use.
/// </summary>
[CreateAssetMenuAttribute(menuName = "Game/EventCommands/Effect/Wait")]
public class WaitCommand : EventCommand
{
    public float seconds = 1f;

    public override void Execute(EventContext context, Action finished)
    {
        context.effect.Wait(seconds, finished);
    }
}
