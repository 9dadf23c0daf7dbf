/*
 * Runs a chosen command as a chain of EventManager callbacks. Execute stores the command in the
 * shared event context and plays its execute event. ExecuteJudge then judges the context and plays
 * the success or failure event. FinishCommand records the context and tells the game flow to end
 * the turn. The context and recorder are fetched from PersistentRoot on every access.
 */
using UnityEngine;

public class CommandExecutor : MonoBehaviour
{
    public static CommandExecutor Instance
    {
        get;
        private set;
    }

    [SerializeField]
    private EventManager eventManager;

    [SerializeField]
    private GameRecorder gameRecorder
    {
        get => PersistentRoot.Instance.GameRecorder;
    }
    
    [SerializeField]
    private GameFlowManager gameFlow;
    // EventContextを参照できるように
    private EventContext Context
    {
        get => PersistentRoot.Instance.EventContextProvider.Context;
    }


    /*
    ==================================
        Awake
    ==================================
    */

    private void Awake()
    {
        Instance = this;
    }

    /*
    ==================================
        Execute
    ==================================
    */

    public void Execute(CommandData command)
    {
        Context.command=command;
        eventManager.Play(command.executeEvent, Context, ExecuteJudge);
    }

    private void ExecuteJudge()
    {
        // Stored in the context before choosing the result event, so the following event and the
        // recorder both see it.
        Context.judgeResult = JudgeService.Judge(Context);

        EventData resultEvent = Context.judgeResult.success ? Context.command.successEvent : Context.command.failureEvent;

        // Without a result event, the command finishes at once so the turn still ends.
        if (resultEvent == null)
        {
            FinishCommand();
            return;
        }

        eventManager.Play(resultEvent, Context, FinishCommand);
    }
    
    
    private void FinishCommand()
    {
        // Record the executed command before ending the turn
        gameRecorder.Record(Context);

        gameFlow.FinishTurn();
    }    
}
