/*
 * Top-level game loop. Awake registers the scene's managers with the persistent context provider
 * and caches the context, and Start plays the stage's game-start sequence, which leads into the
 * first turn. Each turn clears the previous command, judgement and burst state, draws a hand and
 * refreshes the gauge. FinishTurn logs the turn and advances the counter. It then either ends the
 * demo or, by the returned state, starts another turn, plays the day-end and day-start sequences,
 * or builds the result and plays the ending before loading the result scene.
 */
using UnityEngine;

public class GameFlowManager : MonoBehaviour
{
    public static GameFlowManager Instance { get; private set; }

    [SerializeField]
    private EventManager eventManager;
    [SerializeField]
    private CommandManager commandManager;

    [SerializeField]
    private StageManager stage;

    [SerializeField]
    private TurnManager turn;

    [SerializeField]
    private ParameterManager parameter;

    [SerializeField]
    private DialogueManager dialogue;

    [SerializeField]
    private Live2DController live2D;

    [SerializeField]
    private TargetStatus target;

    [SerializeField]
    private BranchResolver branch;

    [SerializeField]
    private BurstManager burst;
    [SerializeField]
    private SceneController sceneController;

    [SerializeField]
    private CameraFocusController cameraFocusController;
    [SerializeField]
    private DemoManager demoManager;

    private EventContext context;

    void Start()
    {
        StartGame();
        Debug.Log(demoManager!=null && demoManager.IsDemo);
    }
    private void Awake()
    {
        // Context setup happens in Awake, so the cached context exists before any Start, including
        // this object's call to StartGame.
        Instance = this;

        PersistentRoot persistentRoot=PersistentRoot.Instance;

        PersistentRoot.Instance.EventContextProvider.Initialize(
            stage,
            turn,
            parameter,
            dialogue,
            live2D,
            persistentRoot.Audio,
            persistentRoot.Effect,
            target,
            persistentRoot.GameProgress,
            branch,
            burst,
            persistentRoot.SceneLoader,
            sceneController,
            cameraFocusController);

        context=persistentRoot.EventContextProvider.Context;
    }
    public void StartGame()
    {
        // BeginTurn is passed as the completion callback and runs once the start sequence
        // finishes.
        eventManager.Play(stage.Data.GameStartSequence, context, BeginTurn);
    }

    private void BeginTurn()
    {
        PrepareTurn();
        DrawCommands();
        UpdateUI();
    }

     void PrepareTurn()
    {
        // Clearing these keeps the previous turn's command and judge result out of the new turn's
        // context.
        context.command = null;
        context.judgeResult = null;
        context.burst.EndBurst();
    }

     void DrawCommands()
    {
        CommandManager.Instance.GenerateHand();
    }

     void UpdateUI()
    {
        UIManager.Instance.UpdateGauge(context.target.parameter);
    }

    public void StartDay()
    {
        eventManager.Play(context.stage.Data.DayStartSequence, context, BeginTurn);
    }

    internal void DayEnd()
    {
        // Day end chains into StartDay, which chains into BeginTurn, so every new day opens with
        // its start sequence.
        eventManager.Play(context.stage.Data.DayEndSequence, context, StartDay);
        
    }

    public void FinishGame()
    {
        // The result is built and stored before the end sequence plays, capturing the state at the
        // moment the game ended.
        GameResultData result = GameResultBuilder.Build(context);

        PersistentRoot.Instance.ResultStore.SetResult(result);

        eventManager.Play(
            context.stage.Data.GameEndSequence,
            context,
            LoadResult);
    }

    private void LoadResult()
    {
        context.sceneLoader.LoadScene(
            SceneType.Result);
    }

    public void FinishTurn(){

        // The log is written before EndTurn changes the counters, so it records the turn just
        // played.
        CommandLogManager.Instance.Add(new CommandLog{
            judge=context.judgeResult,
            turn=context.turn.CurrentTurn,
            command=context.command,
            burst=context.burst,
            day=context.turn.CurrentDay
        });

        StageState next=turn.EndTurn();

         // This check runs after EndTurn, so it sees the advanced day: with end day 3, the last
         // turn of day 2 moves to day 3 and ends the demo instead of playing the day-end sequence.
         if(demoManager!=null &&
            demoManager.ShouldEndDemo(context))
            {
                FinishDemo();
                return;
            }

        switch(next)
        {
            case StageState.Continue:
                BeginTurn();
                break;
            case StageState.NextDay:
                DayEnd();
                break;
            case StageState.GameEnd:
                FinishGame();
                break;
        }
    }

    void FinishDemo()
    {
        // Without an end sequence, the title scene loads immediately.
        if(demoManager.DemoEndSequence!=null)
        {
            eventManager.Play(demoManager.DemoEndSequence,context,LoadDemoEnd);
            return;
        }
            LoadDemoEnd();
        }

    private void LoadDemoEnd()
    {
            context.sceneLoader.LoadScene(SceneType.Title);
    }
}
