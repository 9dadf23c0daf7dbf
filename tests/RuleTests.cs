/*
 * Exercises the rule code directly: the success-rate formula, command usability limits, the
 * weighted draw and hand generation, burst starting and counting, recognition states and
 * placeholder resolution, carry-over loading, audio cue lookup and the confirm dialog. Plain
 * builds a command whose defaults satisfy every limit, and Rate feeds a command and a parameter
 * through the shared Context. Tests that read or write Context call NewGame first so that a target
 * exists.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    /// <summary>
    /// The defaults put no limit in the way: a hypnosis range of 0 to 100, an alert cap of 100 and
    /// a weight of 1. Init runs after them, so each case overrides only the field it tests.
    /// </summary>
    private static CommandData Plain(System.Action<CommandData> init = null)
    {
        var command = ScriptableObject.CreateInstance<CommandData>();
        command.requiredHypnosis = new IntRange(0, 100);
        command.maxAlert = 100;
        command.weight = 1;
        init?.Invoke(command);
        return command;
    }

    /// <summary>
    /// Writes into the shared Context before calculating, so each call replaces the previous call's
    /// command and parameter. The target's pose, camera and costume stay as the caller set them.
    /// </summary>
    private static int Rate(CommandData command, TargetParameter parameter)
    {
        Context.command = command;
        Context.target.parameter = parameter;
        return JudgeCalculator.CalculateSuccessRate(Context);
    }

    [Fact]
    public void SuccessRateAddsEachTermAndClamps()
    {
        NewGame();
        var state = Context.target.state;
        state.pose = PoseType.Standing;
        state.camera = CameraPreset.MinFace;

        // With a base of 50, trust 100 adds 12 and alert 30 takes away 15, which gives 47.
        Assert.Equal(50 + 12 - 15, Rate(Plain(c => c.baseSuccessRate = 50), new TargetParameter { Trust = 100, Alert = 30 }));
        // An empty parameter misses all three requirements. The expected 24 is 50 less the three
        // shortfall penalties of 20, 4 and 2.
        Assert.Equal(50 - 20 - 4 - 2, Rate(Plain(c => { c.baseSuccessRate = 50; c.requiredTrust = 60; c.requiredHypnosis = new IntRange(10, 20); c.requiredVoltage = 10; }), new TargetParameter()));
        // Met pose, focus and costume requirements, the tags and the parameter values add the
        // bonuses, so 40 + 2 + 10 + 3 + 3 + 5 gives 63. The tag list holds Tags[1] twice.
        Assert.Equal(40 + 2 + 10 + 3 + 3 + 5, Rate(Plain(c =>
        {
            c.baseSuccessRate = 40;
            c.Tags = new List<CommandTagData> { Data.Tags[0], Data.Tags[1], Data.Tags[1] };
            c.requiredPoses.Add(PoseType.Standing);
            c.requiredFocus.Add(CameraPreset.MinFace);
            c.requiredCostumes.Add(state.costume);
        }), new TargetParameter { Hypnosis = 15, Voltage = 5 }));
        // Results are clamped to the range 5 to 95. A base of 300 gives 95, and alert 100 on a
        // plain command gives 5.
        Assert.Equal((95, 5), (Rate(Plain(c => c.baseSuccessRate = 300), new TargetParameter()), Rate(Plain(), new TargetParameter { Alert = 100 })));

        // A burst needs a current command, so one is set first. During the burst the same plain
        // command with a base of 50 rates 60 instead of 50.
        CommandManager.Instance.CurrentCommand = Data.Command("talk");
        Find<BurstManager>().ForceBurst();
        Assert.Equal(60, Rate(Plain(c => c.baseSuccessRate = 50), new TargetParameter()));
    }

    [Fact]
    public void CommandsAreUsableOnlyWithinTheirLimits()
    {
        NewGame();
        // Each limit is tested at its exact boundary with these values. The first command passes
        // at equality on every limit, and each later command breaks a single limit by one.
        Context.target.parameter = new TargetParameter { Trust = 20, Hypnosis = 30, Voltage = 10, Alert = 40 };
        CommandManager manager = CommandManager.Instance;

        Assert.True(manager.CanUse(Plain(c => { c.requiredHypnosis = new IntRange(30, 30); c.maxAlert = 40; c.requiredTrust = 20; c.requiredVoltage = 10; c.unlockDay = 1; })));
        Assert.False(manager.CanUse(Plain(c => c.requiredHypnosis = new IntRange(31, 50))));
        Assert.False(manager.CanUse(Plain(c => c.requiredHypnosis = new IntRange(0, 29))));
        Assert.False(manager.CanUse(Plain(c => c.maxAlert = 39)));
        Assert.False(manager.CanUse(Plain(c => c.requiredTrust = 21)));
        Assert.False(manager.CanUse(Plain(c => c.requiredVoltage = 11)));
        Assert.False(manager.CanUse(Plain(c => c.unlockDay = 2)));
        // Focus and pose are checked against the target state that NewGame leaves. A MinFace focus
        // is expected to fail and a Standing pose to pass.
        Assert.False(manager.CanUse(Plain(c => c.requiredFocus.Add(CameraPreset.MinFace))));
        Assert.True(manager.CanUse(Plain(c => c.requiredPoses.Add(PoseType.Standing))));
        Assert.False(manager.CanUse(null));
    }

    [Fact]
    public void WeightedDrawNeverPicksWeightZeroNorRepeats()
    {
        NewGame();
        CommandData never = Plain(c => c.weight = 0);
        CommandData always = Plain(c => c.weight = 1);

        // Fifty draws between a zero-weight command and a weight-one command must all return the
        // weight-one command. A list with only zero-weight entries draws null.
        Assert.All(Enumerable.Range(0, 50), _ => Assert.Same(always, CommandManager.Instance.DrawCommand(new List<CommandData> { never, always })));
        Assert.Null(CommandManager.Instance.DrawCommand(new List<CommandData> { never }));

        // Setting talk's weight to zero in the data keeps it out of a newly generated hand. The
        // Distinct comparison rules out repeated commands among the buttons.
        Data.Command("talk").weight = 0;
        CommandManager.Instance.GenerateHand();
        var hand = Object.FindObjectsOfType<CommandButton>().Select(b => b.Command).ToList();
        Assert.DoesNotContain(Data.Command("talk"), hand);
        Assert.Equal(hand.Count, hand.Distinct().Count());
    }

    [Fact]
    public void BurstNeedsACurrentCommandAndStartsOnlyOnce()
    {
        NewGame();
        var burst = Find<BurstManager>();
        // With no current command, CheckBurst logs the error and starts no burst, but voltage is
        // still reset from 100 to 0.
        CommandManager.Instance.CurrentCommand = null;
        Context.target.parameter.Voltage = 100;

        burst.CheckBurst();
        Assert.False(burst.IsBurst);
        Assert.Equal(0, Context.target.parameter.Voltage);
        Assert.Contains("BurstManager : CurrentCommand is null.", Log.ToString());

        CommandManager.Instance.CurrentCommand = Data.Command("relax");
        // Two ForceBurst calls followed by a CheckBurst at full voltage leave one history entry,
        // so a running burst is not started again. The count can be read by tag and by command.
        burst.ForceBurst();
        burst.ForceBurst();
        Context.target.parameter.Voltage = 100;
        burst.CheckBurst();
        Assert.Single(burst.History);
        Assert.Equal(1, burst.GetBurstCount(Data.Tags[1]));
        Assert.Equal(1, burst.GetBurstCount(Data.Command("relax")));
    }

    [Fact]
    public void RecognitionStoresNoNormalStateAndLeavesUnknownKeys()
    {
        // Setting Normal removes the earlier Teacher entry and a blank key is ignored, so the save
        // data is empty and You reads back as Normal.
        var recognition = new RecognitionManager(Data.Recognition);
        recognition.SetState("You", "Teacher");
        recognition.SetState("You", "Normal");
        recognition.SetState(" ", "Teacher");

        Assert.Empty(recognition.CreateSaveData());
        Assert.Equal("Normal", recognition.GetState("You"));
        // Resolve replaces a known braced key with its text and leaves unknown keys and keys
        // containing spaces untouched.
        Assert.Equal("Mr. Visitor, {Who}, {a b}", recognition.Resolve("{You}, {Who}, {a b}"));
    }

    [Fact]
    public void CarryOverIsAbsentWithoutUsableSaveData()
    {
        CarryOverManager carryOver = PersistentRoot.Instance.CarryOver;
        // Loading with nothing stored gives no carry-over.
        carryOver.Load();
        Assert.False(carryOver.HasCarryOver);

        PersistentRoot.Instance.Recognition.SetState("Rec", "Teaching");
        // A blank string and a record whose flag is false both leave HasCarryOver false. The
        // recognition state set beforehand survives both loads.
        foreach (string json in new[] { " ", "{\"hasCarryOver\":false,\"recognitionStates\":[]}" })
        {
            PlayerPrefs.SetString("CarryOverData", json);
            carryOver.Load();
            Assert.False(carryOver.HasCarryOver);
        }

        Assert.Equal("Teaching", PersistentRoot.Instance.Recognition.GetState("Rec"));
    }

    [Fact]
    public void CueDatabaseChecksCategoriesAndKeepsTheFirstOfDuplicateIds()
    {
        var first = ScriptableObject.CreateInstance<AudioCue>();
        first.cueId = "dup";
        var second = ScriptableObject.CreateInstance<AudioCue>();
        second.cueId = "dup";
        second.category = AudioCategory.Voice;
        var database = ScriptableObject.CreateInstance<AudioCueDatabase>();
        // The cue list is set by field name and starts with a null entry that the lookup has to
        // skip.
        Scenes.Set(database, "cues", new List<AudioCue> { null, first, second });

        // When two cues share an id, the first one is kept and the duplicate is logged. The kept
        // cue has the default category, which the BGM lookup matches and the Voice lookup does
        // not.
        Assert.Same(first, database.Get("dup", AudioCategory.BGM));
        Assert.Null(database.Get("dup", AudioCategory.Voice));
        Assert.Null(database.Get("missing"));
        Assert.Contains("Duplicate AudioCue ID : dup", Log.ToString());
        Assert.Contains("AudioCue not found : missing", Log.ToString());
    }

    [Fact]
    public void ConfirmDialogAnswersOnlyTheLatestRequestOnce()
    {
        var answers = new List<string>();
        // The second Show replaces the first request, so only the second callback can run. The
        // second click, made after the dialog has closed, adds nothing.
        ConfirmDialogManager.Instance.Show(new ConfirmDialogRequest { message = "first", onYes = () => answers.Add("first") });
        ConfirmDialogManager.Instance.Show(new ConfirmDialogRequest { message = "second", onYes = () => answers.Add("second") });

        // The request sets only a message, so the dialog shows its default title and button
        // labels.
        Assert.Equal(("確認", "はい", "いいえ"), (Text("ConfirmTitle"), Text("YesLabel"), Text("NoLabel")));
        var yes = GameObject.Find("YesButton").GetComponent<UnityEngine.UI.Button>();
        yes.onClick.Invoke();
        yes.onClick.Invoke();

        Assert.Equal(new[] { "second" }, answers);
        Assert.Null(GameObject.Find("ConfirmRoot"));
    }
}
