// The sample assets that the scenes reference, as the editor's ScriptableObject assets would hold
// them: audio cues with blank clips, recognition texts, commands with their events, stage
// sequences, branches and the pose model prefab.
using System;
using System.Collections.Generic;
using System.Linq;
using Live2D.Cubism.Core;
using Live2D.Cubism.Framework.Expression;
using Live2D.Cubism.Framework.Motion;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Every sample asset is built in the constructor, so one instance holds a complete set.
/// Scenes.Install makes that instance, and the scene builders then read its fields and call Cue,
/// Command, Texture and Models. Later statements in the constructor use assets made by earlier
/// ones, so statement order matters.
/// </summary>
public class SampleData
{
    public readonly AudioMixer Mixer = new AudioMixer { name = "Mixer" };
    public readonly List<AudioCue> Cues = new List<AudioCue>();
    public readonly AudioCueDatabase CueDatabase = ScriptableObject.CreateInstance<AudioCueDatabase>();
    public readonly List<UIAudioCue> UICues = new List<UIAudioCue>();
    public readonly RecognitionDatabase Recognition = ScriptableObject.CreateInstance<RecognitionDatabase>();
    public readonly List<HowToPlayPage> HowToPlayPages;
    public readonly EventSequence TitleSequence;
    public readonly EventSequence DemoEndSequence;
    public readonly StageData Stage = ScriptableObject.CreateInstance<StageData>();
    public readonly List<CommandTagData> Tags;
    public readonly List<CommandData> Commands = new List<CommandData>();
    public readonly CommandDatabase CommandDatabase = ScriptableObject.CreateInstance<CommandDatabase>();
    public readonly BranchDatabase Branches = ScriptableObject.CreateInstance<BranchDatabase>();
    /// <summary>
    /// Speaker of every line made by Say. It is assigned before the first Say call in the
    /// constructor, because Say reads it and lines made earlier would get a null speaker.
    /// </summary>
    private readonly SpeakerData speaker;

    public SampleData()
    {
        // The cues come first because the Cue(id) lookups further down search this list and throw
        // when the id is not there yet. All clips of one cue get the same length, so se_chime has
        // two 0.5 second clips, chime_a and chime_b.
        Cue("bgm_title", AudioCategory.BGM, 60f, true, "bgm_title");
        Cue("bgm_game", AudioCategory.BGM, 90f, true, "bgm_game");
        Cue("se_chime", AudioCategory.SE, 0.5f, false, "chime_a", "chime_b");
        Cue("voice_hello", AudioCategory.Voice, 1.5f, false, "voice_hello");
        Cue("voice_yes", AudioCategory.Voice, 1f, false, "voice_yes");
        // The database's cue list is set by name through Scenes.Set, which throws if no field or
        // auto-property of that name exists.
        Scenes.Set(CueDatabase, "cues", Cues);
        // UI cues are keyed by a sound type instead of an id. The click cue is a 0.2 second clip
        // at volume 0.8 and pitch 1.1. The hover cue is a 0.1 second clip at volume 0.5, with
        // pitch left at its default.
        UICues.Add(Make<UIAudioCue>("ui_click", c => { c.type = UISE.Click; c.clips = new[] { Clip("ui_click", 0.2f) }; c.volume = 0.8f; c.pitch = 1.1f; }));
        UICues.Add(Make<UIAudioCue>("ui_hover", c => { c.type = UISE.Hover; c.clips = new[] { Clip("ui_hover", 0.1f) }; c.volume = 0.5f; }));

        // Each entry pairs a key and a state with a text. The keys are the braced names used in
        // the dialogue texts below, such as {You} and {Exercize}, spelled as they stand, so a key
        // and its uses must be renamed together. Only You has a second state, Teacher, which the
        // sensei command selects.
        Recognition.entries = new List<RecognitionEntry>
        {
            Text("You", "Normal", "Mr. Visitor"), Text("You", "Teacher", "Sensei"),
            Text("Rec", "Normal", "our chat"), Text("Rec", "Teaching", "the lesson"),
            Text("Exercize", "Normal", "a walk"), Text("Exercize", "Stretch", "stretching"),
            Text("Tool", "Normal", "the pendulum")
        };

        // The third page sets no image, so that field stays at its default.
        HowToPlayPages = new List<HowToPlayPage>
        {
            new HowToPlayPage { title = "Cards", body = "Pick one command card each turn.", image = new Sprite { name = "howto_cards" } },
            new HowToPlayPage { title = "Gauges", body = "Trust, hypnosis, voltage and alert follow what you do.", image = new Sprite { name = "howto_gauges" } },
            new HowToPlayPage { title = "Bursts", body = "Voltage at 100 starts a burst." }
        };

        speaker = Make<SpeakerData>("Mika", s => { s.speakerId = "mika"; s.displayName = "Mika"; });
        // Cue("bgm_title") resolves to the one-argument lookup, not the private builder overload,
        // because only the lookup takes a single string.
        TitleSequence = Sequence("title", Event("title", Make<PlayBGMCommand>("play_title_bgm", c => c.cue = Cue("bgm_title"))));
        DemoEndSequence = Sequence("demo_end", Event("demo_end", Say("That is all for the demo. Thank you, {You}!"), Make<FadeOutBGMCommand>("demo_bgm_out", c => c.duration = 0.5f)));

        // The preset is kept in no field and reaches the game only through the second line of the
        // start dialogue below.
        var classroom = Make<ScenePreset>("classroom", p => { p.sceneId = "classroom"; p.background = new Sprite { name = "bg_classroom" }; p.bgm = Cue("bgm_game"); p.fadeTime = 0.3f; });
        Stage.maxTurn = 2;
        Stage.maxDay = 2;
        // One dialogue with two lines. The first line sets pose, expression, motion, voice and
        // camera. The second line only switches the scene to the classroom preset.
        Stage.GameStartSequence = Event("game_start", Dialogue(
            new DialogueLine { speaker = speaker, text = "Good morning, {You}.", changePose = true, pose = PoseType.Standing, expression = "Smile", motion = "Idle", voice = Cue("voice_hello"), camera = CameraPreset.MinFace },
            new DialogueLine { speaker = speaker, text = "Shall we start {Rec}?", scene = classroom }));
        Stage.DayStartSequence = Event("day_start", Make<FadeInCommand>("day_fade_in"), Say("A new day. How about {Exercize} first?"));
        Stage.DayEndSequence = Event("day_end", Say("That's enough for today."), Make<FadeOutCommand>("day_fade_out"), Make<WaitCommand>("day_wait", c => c.seconds = 0.5f));
        Stage.GameEndSequence = Event("game_end", Make<FadeOutBGMCommand>("end_bgm_out"), Say("Thank you for everything, {You}."));

        Tags = new List<CommandTagData>
        {
            Make<CommandTagData>("Cute", t => { t.tagId = "Cute"; t.displayName = "Cute"; }),
            Make<CommandTagData>("Hypnosis", t => { t.tagId = "Hypnosis"; t.displayName = "Hypnosis"; })
        };

        // Command takes, in order: id, name, description, base rate, weight, tags, then the
        // execute, success and failure events. Talk therefore has base rate 70, weight 3 and the
        // Cute tag. Each call also appends to Commands, so the list order talk, swing, relax,
        // focus, sensei follows these statements.
        CommandData talk = Command("talk", "Talk with {You}", "Chat about {Rec}.", 70, 3, new[] { Tags[0] },
            Event("talk", Dialogue(new DialogueLine { speaker = speaker, text = "How was your day, {You}?", expression = "Smile", motion = "Nod", voice = Cue("voice_yes"), se = Cue("se_chime") })),
            Event("talk_ok", Parameter(trust: 5, voltage: 20), Say("Hehe, thanks.")),
            Event("talk_ng", Parameter(alert: 5), Make<EndTurnCommand>("talk_end")));
        // These previews repeat the amounts of the Parameter calls in talk_ok and talk_ng. Nothing
        // ties the two together, so both must be edited together.
        talk.previewSuccess = new ParameterChange { trust = 5, voltage = 20 };
        talk.previewFailure = new ParameterChange { alert = 5 };

        CommandData swing = Command("swing", "Pendulum", "Swing {Tool} slowly.", 55, 2, new[] { Tags[1] },
            Event("swing", Make<PlaySECommand>("swing_se", c => c.cue = Cue("se_chime")), Make<MotionCommand>("swing_motion", c => c.motionName = "Nod"),
                Make<ExpressionCommand>("swing_face", c => c.expressionId = "Angry"), Make<CameraCommand>("swing_camera", c => c.preset = CameraPreset.MinFace),
                Make<WaitCommand>("swing_wait", c => c.seconds = 0.3f)),
            Event("swing_ok", Parameter(hypnosis: 15, voltage: 40), Make<BranchEventCommand>("swing_branch", c => c.branchId = "after_swing")),
            Event("swing_ng", Parameter(alert: 10), Make<FinishEventCommand>("swing_finish")));
        // These override the defaults that Command sets (hypnosis range 0–100, alert cap 100).
        // Swing ends up with range 0–80, cap 60 and a trust requirement of 10.
        swing.requiredTrust = 10;
        swing.requiredHypnosis = new IntRange(0, 80);
        swing.maxAlert = 60;
        swing.previewSuccess = new ParameterChange { hypnosis = 15, voltage = 40 };
        swing.previewFailure = new ParameterChange { alert = 10 };

        // Relax carries both tags. Its execute event turns the AOV persistent effect on, hides the
        // model, waits 0.2 seconds and shows it again. Its failure event sets only the effect
        // type, leaving enabled at its default.
        CommandData relax = Command("relax", "Breathing", "Breathe in time with {You}.", 60, 2, new[] { Tags[0], Tags[1] },
            Event("relax", Make<Live2DPersistentEffectCommand>("relax_aov", c => { c.type = Live2DPersistentEffectType.AOV; c.enabled = true; }),
                Make<Live2DVisibleCommand>("relax_hide", c => c.visible = false), Make<WaitCommand>("relax_wait", c => c.seconds = 0.2f),
                Make<Live2DVisibleCommand>("relax_show", c => c.visible = true)),
            Event("relax_ok", Parameter(voltage: 100), Make<PoseCommand>("relax_pose", c => c.pose = PoseType.Standing)),
            Event("relax_ng", Parameter(alert: 5), Make<Live2DPersistentEffectCommand>("relax_aov_off", c => c.type = Live2DPersistentEffectType.AOV)));
        relax.requiredHypnosis = new IntRange(10, 100);
        relax.previewSuccess = new ParameterChange { voltage = 100 };
        relax.previewFailure = new ParameterChange { alert = 5 };

        CommandData focus = Command("focus", "Focus", "Look into her eyes.", 50, 1, new CommandTagData[0],
            Event("focus", Say("Look at me...")),
            Event("focus_ok", Make<ForceBurstCommand>("focus_burst"), Say("...!")),
            Event("focus_ng", Parameter(alert: 10)));
        // The success preview is an empty change because focus_ok holds no Parameter call, only a
        // forced burst and a line.
        focus.unlockDay = 2;
        focus.previewSuccess = new ParameterChange();
        focus.previewFailure = new ParameterChange { alert = 10 };

        // Sensei has no tags. Its success event sets the You key to the Teacher state, whose entry
        // text is Sensei.
        CommandData sensei = Command("sensei", "Call me Sensei", "Ask to be called Sensei.", 60, 1, new CommandTagData[0],
            Event("sensei", Say("What should I call you?")),
            Event("sensei_ok", Make<RecognitionSetCommand>("sensei_set", c => c.Initialize("You", "Teacher")), Say("Yes, {You}.")),
            null);
        sensei.previewSuccess = new ParameterChange { trust = 0 };
        sensei.previewFailure = new ParameterChange();
        // Assigned after all five Command calls, so all of them have been appended to Commands by
        // this point.
        CommandDatabase.commands = Commands;

        // These four conditions feed the first after_swing entry: hypnosis at least 40, the swing
        // command's Success statistic at least 1, the Hypnosis tag condition at least 2, and an
        // IsBurst check turned round by SetInvert.
        var deep = Make<ParameterCondition>("deep_hypnosis", c => c.Initialize(ParameterType.Hypnosis, ComparisonOperator.GreaterOrEqual, 40));
        var swingSucceeded = Make<CommandCounterCondition>("swing_succeeded", c => c.SetCondition(ComparisonOperator.GreaterOrEqual, 1));
        // The counter condition's command and statistic fields are written by name, after
        // SetCondition has run in Make's init.
        Scenes.Set(swingSucceeded, "command", swing);
        Scenes.Set(swingSucceeded, "statistic", CommandStatisticType.Success);
        var hypnosisTag = Make<CommandTagCondition>("hypnosis_tag", c => { c.Initialize(Tags[1]); c.SetCondition(ComparisonOperator.GreaterOrEqual, 2); });
        var noBurst = Make<BurstCondition>("no_burst", c => { c.Initialize(BurstCheckType.IsBurst); c.SetInvert(true); });
        // Both entries share the id after_swing, which is the id swing_ok's BranchEventCommand
        // names. The entry with four conditions is listed first, and the second entry has none.
        Branches.entries = new List<BranchEntry>
        {
            new BranchEntry { id = "after_swing", conditions = new List<ConditionBase> { deep, swingSucceeded, hypnosisTag, noBurst }, eventData = Event("trance", Say("Her eyes glaze over..."), Make<ExpressionCommand>("trance_face", c => c.expressionId = "Smile")) },
            new BranchEntry { id = "after_swing", conditions = new List<ConditionBase>(), eventData = Event("blink", Say("She blinks slowly.")) }
        };
    }

    /// <summary>
    /// Linear search. First throws InvalidOperationException when no cue has the id, so a mistyped
    /// id fails during construction or scene building.
    /// </summary>
    public AudioCue Cue(string id) => Cues.First(c => c.cueId == id);

    /// <summary>
    /// The same lookup over Commands, throwing on an unknown id.
    /// </summary>
    public CommandData Command(string id) => Commands.First(c => c.commandId == id);

    /// <summary>
    /// Each call makes a separate 1x1 texture; two calls with the same name give two distinct
    /// objects.
    /// </summary>
    public Texture2D Texture(string name) => new Texture2D(1, 1) { name = name };

    /// <summary>
    /// The pose model prefab, built under the scene's inactive prefab holder.
    /// </summary>
    public CharacterModelDatabase Models(GameObject prefabs)
    {
        // The model is parented with its local transform kept. Scenes passes the Game scene's
        // inactive Prefabs holder, so this template stays inactive.
        var model = new GameObject("Model_Standing");
        model.transform.SetParent(prefabs.transform, false);
        model.AddComponent<CubismModel>();
        model.AddComponent<CubismMotionController>();
        model.AddComponent<CubismExpressionController>();
        model.AddComponent<Live2DMotionEventReceiver>();
        var data = model.AddComponent<Live2DModelData>();
        // The motion and expression lists are set by name. Only Idle loops. Smile maps to
        // expression index 1 and Angry to 2; these are the ids the sample lines and commands ask
        // for.
        Scenes.Set(data, "motions", new List<Live2DMotionEntry>
        {
            new Live2DMotionEntry { id = "Idle", clip = new AnimationClip { name = "idle" }, loop = true },
            new Live2DMotionEntry { id = "Nod", clip = new AnimationClip { name = "nod" } },
            new Live2DMotionEntry { id = "Finish", clip = new AnimationClip { name = "finish" } }
        });
        Scenes.Set(data, "expressions", new List<Live2DExpressionEntry>
        {
            new Live2DExpressionEntry { id = "Smile", index = 1 },
            new Live2DExpressionEntry { id = "Angry", index = 2 }
        });
        // One child per parameter id, named after it. ParamAOV is the parameter that the AOV
        // persistent-effect setting in Scenes.BuildPersistent names.
        foreach (string id in new[] { "ParamAOV", "ParamEyeOpen" })
        {
            var parameter = new GameObject(id);
            parameter.transform.SetParent(model.transform, false);
            parameter.AddComponent<CubismParameter>().Id = id;
        }

        // The marker sits 1.2 up and 10 back from the model's origin, and pairs the MinFace preset
        // with orthographic size 2.5.
        var marker = new GameObject("MinFaceMarker");
        marker.transform.SetParent(model.transform, false);
        marker.transform.localPosition = new Vector3(0f, 1.2f, -10f);
        var cameraMarker = marker.AddComponent<CameraMarker>();
        cameraMarker.preset = CameraPreset.MinFace;
        cameraMarker.orthographicSize = 2.5f;

        var database = ScriptableObject.CreateInstance<CharacterModelDatabase>();
        // A single pose entry, Standing, whose prefab is the model built above.
        database.poseModels = new List<PoseModelData>
        {
            Make<PoseModelData>("standing", p => { p.pose = PoseType.Standing; p.prefab = model; p.ModelId = "standing"; })
        };
        return database;
    }

    /// <summary>
    /// Creates the asset, names it, then runs init, so init sees the name and may replace it. A
    /// null init is skipped.
    /// </summary>
    private static T Make<T>(string name, Action<T> init = null) where T : ScriptableObject, new()
    {
        var asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        init?.Invoke(asset);
        return asset;
    }

    /// <summary>
    /// A mono 44100 Hz clip with seconds times 44100 samples, truncated to an int. For example, 0.5
    /// seconds gives 22050 samples and 1.5 seconds gives 66150.
    /// </summary>
    private static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    /// <summary>
    /// Appends the cue rather than returning it. The id serves as both the asset name and cueId,
    /// and every clip gets the same length.
    /// </summary>
    private void Cue(string id, AudioCategory category, float seconds, bool loop, params string[] clips)
    {
        Cues.Add(Make<AudioCue>(id, c =>
        {
            c.cueId = id;
            c.category = category;
            c.loop = loop;
            c.clips = clips.Select(name => Clip(name, seconds)).ToArray();
        }));
    }

    private static RecognitionEntry Text(string key, string state, string text) => new RecognitionEntry { key = key, state = state, text = text };

    /// <summary>
    /// ToList copies the params array into a new list, so the event keeps its commands in the order
    /// given.
    /// </summary>
    private static EventData Event(string id, params EventCommand[] commands) =>
        Make<EventData>(id, e => { e.eventId = id; e.commands = commands.ToList(); });

    private static EventSequence Sequence(string id, EventData executeEvent) =>
        Make<EventSequence>(id, s => { s.sequenceId = id; s.executeEvent = executeEvent; });

    /// <summary>
    /// Each call makes a fresh command and data pair, both named dialogue, so these names do not
    /// tell them apart.
    /// </summary>
    private static DialogueCommand Dialogue(params DialogueLine[] lines) =>
        Make<DialogueCommand>("dialogue", c => c.dialogue = Make<DialogueData>("dialogue", d => d.lines = lines.ToList()));

    private DialogueCommand Say(string text) => Dialogue(new DialogueLine { speaker = speaker, text = text });

    /// <summary>
    /// Amounts not named stay zero. For example, Parameter(alert: 5) gives trust 0, hypnosis 0,
    /// voltage 0 and alert 5.
    /// </summary>
    private static ParameterCommand Parameter(int trust = 0, int hypnosis = 0, int voltage = 0, int alert = 0) =>
        Make<ParameterCommand>("parameter", c => c.change = new ParameterChange { trust = trust, hypnosis = hypnosis, voltage = voltage, alert = alert });

    /// <summary>
    /// Sets the fields shared by every sample command: category Special, hypnosis range 0–100 and
    /// alert cap 100. It then appends the command to Commands. Callers change fields afterwards
    /// where a command differs.
    /// </summary>
    private CommandData Command(string id, string name, string description, int rate, int weight, CommandTagData[] tags, EventData execute, EventData success, EventData failure)
    {
        CommandData command = Make<CommandData>(id, c =>
        {
            c.commandId = id;
            c.displayName = name;
            c.description = description;
            c.category = CommandCategory.Special;
            c.Tags = tags.ToList();
            c.baseSuccessRate = rate;
            c.weight = weight;
            c.requiredHypnosis = new IntRange(0, 100);
            c.maxAlert = 100;
            c.executeEvent = execute;
            c.successEvent = success;
            c.failureEvent = failure;
        });
        Commands.Add(command);
        return command;
    }
}
