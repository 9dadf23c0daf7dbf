/*
 * Loads a scene through the context's loader with the chosen mode and fade setting, passing
 * onComplete so the event resumes only when the loader calls it.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Game/EventCommands/Scene Load")]
public class SceneLoadCommand : EventCommand
{
    public SceneType scene;
    public SceneLoadMode mode;
    public bool useFade = true;

    public override void Execute(EventContext context, Action onComplete)
    {
        context.sceneLoader.LoadScene(scene, mode, useFade, onComplete);
    }

}
