/*
 * Event command that plays a sound effect cue and reports finished at once, without waiting for
 * it.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName="Game/EventCommands/Audio/PlaySE")]
public class PlaySECommand:EventCommand
{
    public AudioCue cue;
    public override void Execute(EventContext context, Action finished)
    {
        context.audio.PlaySE(cue);

        finished?.Invoke();
    }
}
