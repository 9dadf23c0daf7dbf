/*
 * Event command that starts a background music cue and reports finished at once, without waiting
 * for playback.
 */
using System;
using UnityEngine;

[CreateAssetMenuAttribute(menuName="Game/EventCommands/Audio/PlayBGM")]
public class PlayBGMCommand:EventCommand
{
    public AudioCue cue;
    public override void Execute(EventContext context, Action finished)
    {
        
        context.audio.PlayBGM(cue);

        finished?.Invoke();
    }

}
