/*
 * Xunit tests for the game's event commands, run through the GameTest harness. A test builds
 * EventCommand instances with Command<T> and runs them as one event, either with Run or with
 * EventRunner.Instance.Play on the shared Context. It then moves simulated time on with Host.Wait
 * or Host.Settle and checks scene text, components, playing clips and the captured Log. Most tests
 * call NewGame first so the opening dialogue is gone and a hand exists. The dialogue and
 * scene-load tests start from the booted title instead.
 */
using System.Linq;
using Live2D.Cubism.Core;
using Live2D.Cubism.Framework.Expression;
using Live2D.Cubism.Framework.Motion;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EventTests : GameTest
{
    private static ParameterCommand Parameter(ParameterChange change) => Command<ParameterCommand>(c => c.change = change);

    /// <summary>
    /// Takes the se_chime cue from the sample data, so playing it starts one of that cue's clips.
    /// </summary>
    private static PlaySECommand Chime() => Command<PlaySECommand>(c => c.cue = Data.Cue("se_chime"));

    /// <summary>
    /// Both names are checked because the se_chime cue can hand out either clip; the audio test
    /// below shows consecutive picks differ.
    /// </summary>
    private static bool ChimePlaying() => Playing("chime_a") || Playing("chime_b");

    /// <summary>
    /// First throws when no ParamAOV parameter exists, so this is only called while a model is
    /// loaded. A None pose removes the model.
    /// </summary>
    private static CubismParameter Aov() => Object.FindObjectsOfType<CubismParameter>().First(p => p.Id == "ParamAOV");

    [Fact]
    public void RunnerRunsCommandsInOrderContinuesIntoTheBranchAndDropsASecondPlay()
    {
        NewGame();
        // Trust starts at 20 in a new game, so a change of 1 shows 21. After Settle, the chime
        // placed after the branch has played while the branch's line is still on screen.
        Run(Parameter(new ParameterChange { trust = 1 }), Command<BranchEventCommand>(c => c.branchId = "after_swing"), Chime());

        Assert.Equal("21", Text("Trust"));
        Assert.True(ChimePlaying());
        Assert.Equal("She blinks slowly.", Text("Message"));
        bool finished = false;
        // This second Play starts while the first event is still open in dialogue. It is only
        // warned about, and its callback stays unrun even after SkipDialogue ends the first event.
        EventRunner.Instance.Play(ScriptableObject.CreateInstance<EventData>(), Context, () => finished = true);
        SkipDialogue();
        Assert.Contains("Warning: Event already running.", Log.ToString());
        Assert.False(finished);
    }

    [Fact]
    public void DialogueShowsLinesWithTheirEffectsAndFadesTheSceneFirst()
    {
        // Without NewGame, the harness boot leaves the title scene up, so this click opens the
        // opening dialogue.
        Input("click StartButton");

        Assert.Equal(("Mika", "Good morning, Mr. Visitor.", "▼"), (Text("Speaker"), Text("Message"), Text("NextIcon")));
        Assert.True(Playing("voice_hello"));
        Assert.Equal((1, "idle"), (Find<CubismExpressionController>().CurrentExpressionIndex, Find<CubismMotionController>().LastClip.name));
        Assert.Equal("(0.00, 1.20, -10.00)", GameObject.Find("MainCamera").transform.position.ToString());

        // At 0.2 s the old line is still shown while BackgroundFade is part way through its alpha.
        // The scene fade therefore runs before the next line appears.
        DialogueManager.Instance.Next();
        Host.Wait(0.2f);
        Assert.Equal("Good morning, Mr. Visitor.", Text("Message"));
        Assert.InRange(GameObject.Find("BackgroundFade").GetComponent<Image>().color.a, 0.1f, 1f);
        Host.Settle();
        Assert.Equal("Shall we start our chat?", Text("Message"));
        Assert.Equal("bg_classroom", GameObject.Find("Background").GetComponent<Image>().sprite.name);
        Assert.True(Playing("bgm_game"));

        // Advancing past the last line closes DialogueRoot and brings up the card hand.
        Input("click NextButton");
        Assert.Null(GameObject.Find("DialogueRoot"));
        Assert.NotNull(Card("talk"));

        var bye = ScriptableObject.CreateInstance<DialogueData>();
        bye.lines.Add(new DialogueLine { text = "Bye." });
        // The two Next calls happen with no time passing. The chime still does not play, so the
        // WaitCommand holds the event and extra Next calls cannot skip it.
        EventRunner.Instance.Play(Event(Command<DialogueCommand>(c => c.dialogue = bye), Command<WaitCommand>(), Chime()), Context);
        DialogueManager.Instance.Next();
        DialogueManager.Instance.Next();
        Assert.False(ChimePlaying());
    }

    [Fact]
    public void ParametersChangeWithinTheirRange()
    {
        NewGame();
        // A new game starts at trust 20, hypnosis 10 and alert 10. So 20+200 clamps to 100, 10+5
        // gives 15, and 10−50 clamps to 0. The text names are read in the order trust, hypnosis,
        // alert.
        Run(Parameter(new ParameterChange { trust = 200, alert = -50, hypnosis = 5 }));

        Assert.Equal(new[] { "100", "15", "0" }, new[] { "Trust", "Hypnosis", "Alert" }.Select(Text));
        Assert.Equal(100f, GameObject.Find("TrustGauge").GetComponent<Slider>().value);
    }

    [Fact]
    public void BranchTakesTheFirstEntryWhoseConditionsHoldAndInvertFlips()
    {
        NewGame();
        // Hypnosis 50, one swing success and two uses of the same tag together satisfy the entry
        // that gives the glazed-eyes line.
        Context.target.parameter.Hypnosis = 50;
        PersistentRoot.Instance.GameProgress.CommandCounter.AddSuccess(Data.Command("swing"));
        PersistentRoot.Instance.GameProgress.TagCounter.Add(Data.Tags[1]);
        PersistentRoot.Instance.GameProgress.TagCounter.Add(Data.Tags[1]);
        var branch = Command<BranchEventCommand>(c => c.branchId = "after_swing");

        Run(branch);
        Assert.Equal("Her eyes glaze over...", Text("Message"));
        SkipDialogue();

        // With swing as the current command, a forced burst changes which entry matches.
        // Resolution then falls through to the entry with the blink line.
        CommandManager.Instance.CurrentCommand = Data.Command("swing");
        Run(Command<ForceBurstCommand>(), branch);
        Assert.Equal("She blinks slowly.", Text("Message"));
    }

    [Fact]
    public void BurstStartsAtFullVoltageStocksTheFinishAndEndsNextTurn()
    {
        NewGame();
        // A base rate of 200 is above any roll from 0 to 99, so the card always succeeds. The
        // resulting burst fires OnBurst.
        Data.Command("relax").baseSuccessRate = 200;
        var burst = Find<BurstManager>();
        bool during = false;
        // Records IsBurst at the moment OnBurst fires, to check that the burst is already active
        // when listeners run.
        burst.OnBurst += () => during = burst.IsBurst;

        Input("click " + Card("relax").name);
        SkipDialogue();

        Assert.True(during);
        Assert.False(burst.IsBurst);
        Assert.Equal("0", Text("Voltage"));
        Assert.Equal("relax", burst.History.Single().command.id);
        Assert.Equal("finish_active", GameObject.Find("FinishIcon").GetComponent<Image>().sprite.name);
        // Using the stocked finish plays the finish clip, disables the button and returns the icon
        // to scale one.
        Input("click FinishMotionButton");
        Assert.Equal("finish", Find<CubismMotionController>().LastClip.name);
        Assert.False(GameObject.Find("FinishMotionButton").GetComponent<Button>().interactable);
        Assert.Equal(Vector3.one.ToString(), GameObject.Find("FinishIcon").transform.localScale.ToString());

        Context.target.parameter.Voltage = 30;
        // A forced burst sets IsBurst but leaves the current voltage of 30 as it was.
        Run(Command<ForceBurstCommand>());
        Assert.True(burst.IsBurst);
        Assert.Equal(30, Context.target.parameter.Voltage);
    }

    [Fact]
    public void ModelChangesPoseExpressionMotionAndVisibility()
    {
        NewGame();
        // A None pose removes the model. The later Standing pose brings a model back before the
        // expression, motion and visibility commands apply to it.
        Run(Command<PoseCommand>(c => c.pose = PoseType.None));
        Assert.Null(Find<CubismModel>());

        Run(Command<PoseCommand>(c => c.pose = PoseType.Standing), Command<ExpressionCommand>(c => c.expressionId = "Angry"),
            Command<MotionCommand>(c => c.motionName = "Nod"), Command<Live2DVisibleCommand>(c => c.visible = false));
        Assert.Equal((2, "nod"), (Find<CubismExpressionController>().CurrentExpressionIndex, Find<CubismMotionController>().LastClip.name));
        Assert.False(GameObject.Find("ModelView").GetComponent<RawImage>().enabled);
    }

    [Fact]
    public void PersistentEffectHoldsItsParameterAcrossFramesPosesAndTheCarryOver()
    {
        NewGame();
        // Enabling the AOV effect drives ParamAOV to 1. The value is then written back each frame,
        // as the reset to 0 below shows.
        Run(Command<Live2DPersistentEffectCommand>(c => { c.type = Live2DPersistentEffectType.AOV; c.enabled = true; }));
        Assert.Equal(1f, Aov().Value);

        Aov().Value = 0f;
        Host.Wait(Host.Frame);
        Assert.Equal(1f, Aov().Value);
        // The pose change replaces the model instance. Aov() looks the parameter up again, and the
        // effect still holds it at 1.
        Run(Command<PoseCommand>(c => c.pose = PoseType.None), Command<PoseCommand>(c => c.pose = PoseType.Standing));
        Assert.Equal(1f, Aov().Value);
        PersistentRoot.Instance.CarryOver.Save();
        Assert.Contains("\"persistentEffects\":[{\"type\":0,\"enabled\":true}]", Prefs("CarryOverData"));
    }

    [Fact]
    public void AnimationEventsPlaySoundMotionAndEffectsAndWarnWhenMalformed()
    {
        NewGame();
        // Each input line is an animation event in the form TYPE:argument. The effect name is
        // accepted in lower case ("aov").
        Input("event SE:se_chime", "event VOICE:voice_yes", "event MOTION:Nod", "event EFFECT:aov:On");

        Assert.True(ChimePlaying());
        Assert.True(Playing("voice_yes"));
        Assert.Equal("nod", Find<CubismMotionController>().LastClip.name);
        Assert.Equal(1f, Aov().Value);
        // Three bad events: an SE event with two arguments, a type prefix in lower case, which
        // fails because type prefixes are case-sensitive, and an effect name that is not an effect
        // type. Each one only logs a warning.
        Input("event SE:a:b", "event se:x", "event EFFECT:Glow:On");
        Assert.Contains("Invalid Live2D SE event.", Log.ToString());
        Assert.Contains("Unknown Live2D event : se:x", Log.ToString());
        Assert.Contains("Unknown effect type : Glow", Log.ToString());
    }

    [Fact]
    public void CameraTweensToTheMarkerAndTheMiniCameraWraps()
    {
        NewGame();
        Transform camera = GameObject.Find("MainCamera").transform;
        // Moves the camera off its marker and resets the marker, so the MinFace preset has to
        // tween back to it.
        camera.position = new Vector3(4f, 4f, -10f);
        CameraFocusController.Instance.ResetCurrentMarker();

        EventRunner.Instance.Play(Event(Command<CameraCommand>(c => c.preset = CameraPreset.MinFace)), Context);
        Host.Wait(0.2f);
        // Part way through the tween, x lies strictly between the start of 4 and the target of 0.
        Assert.InRange(camera.position.x, 0.1f, 3.9f);
        Host.Settle();
        Assert.Equal(("(0.00, 1.20, -10.00)", 2.5f), (camera.position.ToString(), camera.GetComponent<Camera>().orthographicSize));

        Transform mini = GameObject.Find("MiniCamera").transform;
        mini.position = new Vector3(3f, 3f, -5f);
        // The first Next leaves the mini camera where it was placed, and the second moves it to
        // the face point with z kept at −5. Stepping back twice lands on that same point, so the
        // markers wrap in both directions.
        Input("click NextFocusButton");
        Assert.Equal("(3.00, 3.00, -5.00)", mini.position.ToString());
        Input("click NextFocusButton");
        Assert.Equal("(0.00, 1.20, -5.00)", mini.position.ToString());
        mini.position = new Vector3(3f, 3f, -5f);
        Input("click PreviousFocusButton", "click PreviousFocusButton");
        Assert.Equal("(0.00, 1.20, -5.00)", mini.position.ToString());
    }

    [Fact]
    public void FadesAndWaitsHoldTheEventAndASecondFadeIsDropped()
    {
        NewGame();
        Image fade = GameObject.Find("FadeOverlay").GetComponent<Image>();
        // Fade-out, wait and fade-in hold the event. At 0.7 s the overlay is fully opaque and the
        // chime has not played.
        EventRunner.Instance.Play(Event(Command<FadeOutCommand>(), Command<WaitCommand>(), Command<FadeInCommand>(), Chime()), Context);

        Host.Wait(0.7f);
        Assert.Equal(1f, fade.color.a);
        Assert.False(ChimePlaying());
        Host.Settle();
        Assert.Equal(0f, fade.color.a);
        Assert.True(ChimePlaying());

        bool second = false;
        // The fade-in comes while the fade-out is still running, so it is dropped. Its callback
        // never runs and the overlay stays opaque.
        EffectManager.Instance.FadeOut(0.5f);
        EffectManager.Instance.FadeIn(0.5f, () => second = true);
        Host.Settle();
        Assert.False(second);
        Assert.Equal(1f, fade.color.a);
        Assert.Contains("Fade request ignored", Log.ToString());

        bool afterInstant = false;
        // A zero-length fade-in finishes at once, so the fade-out that follows is accepted and its
        // callback runs.
        EffectManager.Instance.FadeIn(0f);
        EffectManager.Instance.FadeOut(0.5f, () => afterInstant = true);
        Host.Settle();
        Assert.True(afterInstant);
    }

    [Fact]
    public void AudioLooksUpCuesByCategoryAndPlaysThem()
    {
        NewGame();
        Run(Command<PlayBGMCommand>(c => c.cue = Data.Cue("bgm_title")));
        Assert.True(Playing("bgm_title"));
        Run(Command<FadeOutBGMCommand>(c => c.duration = 0.3f));
        Assert.False(Playing("bgm_title"));

        // A voice cue given to PlayBGM is refused with a logged category mismatch and does not
        // play.
        AudioManager.Instance.PlayBGM("voice_hello");
        Assert.False(Playing("voice_hello"));
        Assert.Contains("AudioCue category mismatch : voice_hello", Log.ToString());
        AudioManager.Instance.PlayVoice("voice_hello");
        // The Voice source keeps only the latest voice, so voice_yes replaces voice_hello.
        AudioManager.Instance.PlayVoice("voice_yes");
        Assert.Equal("voice_yes", GameObject.Find("Voice").GetComponent<AudioSource>().Playing.Single().clip.name);

        for (int i = 0; i < 9; i++)
        {
            AudioManager.Instance.PlaySE("se_chime");
        }

        // Nine overlapping plays need nine SEPool sources playing at once.
        Assert.Equal(9, GameObject.Find("SEPool").GetComponentsInChildren<AudioSource>().Count(s => s.isPlaying));
        AudioCue cue = Data.Cue("se_chime");
        string[] picks = Enumerable.Range(0, 10).Select(_ => cue.GetClip().name).ToArray();
        // Each pick differs from the one before it, across all ten draws.
        Assert.All(picks.Skip(1).Zip(picks), pair => Assert.NotEqual(pair.First, pair.Second));
        cue.clips = new[] { cue.clips[0], cue.clips[0] };
        // With two identical clips, no pick can differ from the last. The 1-second limit checks
        // only that GetClip still returns, not what it returns.
        Assert.True(System.Threading.Tasks.Task.Run(() => cue.GetClip() == cue.GetClip()).Wait(1000));
    }

    [Fact]
    public void RecognitionStatesChangeTheTextsAndUnknownKeysStay()
    {
        NewGame();
        // After this set, {You} resolves to "Sensei". The hand is regenerated and settled so the
        // card texts are rebuilt with the new name.
        Run(Command<RecognitionSetCommand>(c => c.Initialize("You", "Teacher")));
        CommandManager.Instance.GenerateHand();
        Host.Settle();

        Assert.Equal("Talk with Sensei", Text(Card("talk").name + "Name"));
        // A placeholder with no known key, such as {Nobody}, is left in the text as it is.
        Assert.Equal("{Nobody} and Sensei", PersistentRoot.Instance.Recognition.Resolve("{Nobody} and {You}"));
    }

    [Fact]
    public void SceneLoadCommandHoldsTheNextCommandUntilTheLoadAndFadeEnd()
    {
        // Starts from the title without NewGame. The result is stored right after Play and before
        // any time passes, so the Result scene has data when it loads.
        EventRunner.Instance.Play(Event(Command<SceneLoadCommand>(c => c.scene = SceneType.Result), Chime()), Context);
        PersistentRoot.Instance.ResultStore.SetResult(new GameResultData());

        // At 0.8 s the Result scene is up but the chime is still held. It plays only once the load
        // and fade have finished.
        Host.Wait(0.8f);
        Assert.NotNull(GameObject.Find("Farewell"));
        Assert.False(ChimePlaying());
        Host.Settle();
        Assert.True(ChimePlaying());
        Assert.Equal(0f, GameObject.Find("FadeOverlay").GetComponent<Image>().color.a);
    }

    [Fact]
    public void HelpersWorkAsTheirCommentsSay()
    {
        NewGame();
        // Values outside 0–100 clamp to the first and last stages: −1 gives stage 1 and 101 gives
        // stage 5.
        Assert.Equal((3, 1, 5), (HypnosisStageUtility.GetStage(45), HypnosisStageUtility.GetStage(-1), HypnosisStageUtility.GetStage(101)));
        // Stage 9 is not a defined stage and gives the full 0–100 range.
        Assert.Equal((new Vector2Int(80, 100), new Vector2Int(0, 100)), (HypnosisStageUtility.GetRange(5), HypnosisStageUtility.GetRange(9)));
        // The upper bound is inclusive. A reversed range such as 4..2 contains nothing.
        Assert.True(new IntRange(2, 4).Contains(4));
        Assert.False(new IntRange(4, 2).Contains(3));
        // Every sample command is Special, so filtering by that category returns the whole list.
        Assert.Equal(Data.Commands, Data.CommandDatabase.GetByCategory(CommandCategory.Special));
        Assert.Equal("blink", Data.Branches.Resolve("after_swing", Context).eventId);
        Assert.Null(Data.Branches.Resolve("missing", Context));
        Assert.Same(Data.TitleSequence.executeEvent, Data.TitleSequence.EntryEvent);

        GameResultStore store = PersistentRoot.Instance.ResultStore;
        store.SetResult(new GameResultData());
        // ClearCurrent drops only the current result and keeps the one history entry. Clear then
        // empties the history.
        store.ClearCurrent();
        Assert.Null(store.CurrentResult);
        Assert.Single(store.History);
        store.Clear();
        Assert.Empty(store.History);
    }
}
