/*
 * Turns a persistent Live2D effect of the chosen type on or off through the context's controller,
 * then completes at once.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Game/EventCommands/Live2DPersistentEffect")]
public class Live2DPersistentEffectCommand : EventCommand
{
    public Live2DPersistentEffectType type;
    public bool enabled;

    public override void Execute(EventContext context, Action onComplete)
    {
        context.live2D.SetPersistentEffect(type, enabled);
        onComplete?.Invoke();
    }
}
