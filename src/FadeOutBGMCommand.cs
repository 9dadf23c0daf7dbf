/*
 * Event command that fades out the background music over its duration, handing the finished
 * callback to the audio fade so the sequence resumes from there.
 */
using UnityEngine;

[CreateAssetMenu(menuName="Game/EventCommands/Audio/FadeOutBGM")]
public class FadeOutBGMCommand:EventCommand
{
    public float duration=1f;

    public override void Execute(EventContext context,System.Action finished)
    {
        context.audio.FadeOutBGM(
            duration,
            finished
        );
    }
}
