/*
 * Builds one EventContext from the scene's managers when Initialize is called and exposes it
 * through Context, which stays null until then. Fields not passed here, such as command, judge
 * result, tags and the current and next events, start at their defaults.
 */
using UnityEngine;

public class EventContextProvider : MonoBehaviour
{
    public EventContext Context { get; private set; }

    public void Initialize(

        StageManager stage,
        TurnManager turn,
        ParameterManager parameter,
        DialogueManager dialogue,
        Live2DController live2D,
        AudioManager audio,
        EffectManager effect,
        TargetStatus target,
        GameProgress progress,
        BranchResolver reaction,
        BurstManager burst,
        GameSceneLoader sceneLoader,
        SceneController sceneController,
        CameraFocusController camera)

    {
        // Calling Initialize again replaces Context with a new object, so anything holding the old
        // context keeps its old references.
        Context = new EventContext
        {
            stage = stage,
            turn = turn,
            parameter = parameter,
            dialogue = dialogue,
            live2D = live2D,
            audio = audio,
            effect = effect,
            target = target,
            progress = progress,
            reaction = reaction,
            burst = burst,
            sceneLoader = sceneLoader,
            sceneController = sceneController,
            camera = camera
        };
    }
}
