/*
 * Focuses the camera on the chosen preset through the shared controller instance, then calls
 * onComplete right after Focus returns.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Game/EventCommands/Camera")]
public class CameraCommand : EventCommand
{
    public CameraPreset preset;

    public override void Execute(EventContext context, Action onComplete)
    {
        // None means no camera change, so the command only completes.
        if (preset == CameraPreset.None)
        {
            onComplete?.Invoke();
            return;
        }

        CameraFocusController.Instance.Focus(preset, false);
        onComplete?.Invoke();
    }
}
