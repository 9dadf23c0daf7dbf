/*
 * Xunit tests of the main loop, driven by host input lines from the GameTest harness: starting a
 * game, the hand of command cards, playing a card, the success roll, turns and days, the end of
 * the game or the demo, the result screen, the command log, the counters and hiding the UI.
 * PlayTurns always plays the card in the first slot and clicks through its dialogue, so a count of
 * plays moves the game forward in turns. The demo test sets demoEndDay through Scenes.Set before
 * playing.
 */
using System.Linq;
using Live2D.Cubism.Framework.Motion;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameLoopTests : GameTest
{
    [Fact]
    public void GameStartsOnDayOneWithGaugesAStandingModelAndAHand()
    {
        NewGame();

        Assert.Equal("Day 1", Text("Day"));
        // The starting values are trust 20, hypnosis 10, voltage 0 and alert 10. Other tests
        // compute clamped values from these.
        Assert.Equal(new[] { "20", "10", "0", "10" }, new[] { "Trust", "Hypnosis", "Voltage", "Alert" }.Select(Text));
        Assert.Equal(20f, GameObject.Find("TrustGauge").GetComponent<Slider>().value);
        Assert.Equal("Model_Standing(Clone)", Find<CubismMotionController>().name);
        Assert.NotNull(Card("talk"));
    }

    [Fact]
    public void HandShowsUsableCardsOnceEachAnimatedIn()
    {
        NewGame();

        CommandButton[] cards = Object.FindObjectsOfType<CommandButton>();
        // Only usable cards are dealt, each once. There are four of them and no fifth slot.
        Assert.Equal(new[] { "relax", "sensei", "swing", "talk" }, cards.Select(c => c.Command.commandId).OrderBy(id => id));
        Assert.Null(GameObject.Find("Command5"));
        string talk = Card("talk").name;
        Assert.Equal("Talk with Mr. Visitor", Text(talk + "Name"));
        Assert.Equal("Special", Text(talk + "Category"));
        // A rate of 74 is the same value the judge test expects for talk.
        Assert.Equal("74", Text(talk + "Rate"));
        Assert.Equal("Chat about our chat.", Text(talk + "Description"));
        Assert.Equal("信頼 ▲ 5高揚 ▲ 20", Text(talk + "Preview"));

        // Regenerating the hand fades the cards in. At 0.1 s Command1 is still partly transparent,
        // and after Settle Command4 is fully shown.
        CommandManager.Instance.GenerateHand();
        Host.Wait(0.1f);
        Assert.InRange(GameObject.Find("Command1").GetComponent<CanvasGroup>().alpha, 0f, 0.9f);
        Host.Settle();
        Assert.Equal(1f, GameObject.Find("Command4").GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void PlayingACardLocksThePanelRunsItsEventsAndEndsTheTurn()
    {
        NewGame();
        string talk = Card("talk").name;

        Input("click " + talk);
        Assert.Equal("How was your day, Mr. Visitor?", Text("Message"));
        // While the card's dialogue is open, the played card is highlighted, the others are dimmed
        // to 0.35 and clicks on them are refused.
        Assert.True(GameObject.Find(talk + "Highlight").GetComponent<Image>().enabled);
        Assert.Equal(0.35f, Card("swing").GetComponent<CanvasGroup>().alpha);
        Assert.False(Host.Handle("click " + Card("swing").name));
        SkipDialogue();

        // Turns count down from 10, so one play shows 9. PlayTurns(9) in the next test leaves 1.
        Assert.Equal("9", Text("Turn"));
        Assert.Equal("Talk with Mr. Visitor", Text("LogName"));
        Assert.Equal(1, PersistentRoot.Instance.GameProgress.CommandCounter.Get(Data.Command("talk")).ExecuteCount);
        Assert.Equal("Choose a command.", Text("CommandHint"));
    }

    [Fact]
    public void RollBelowTheRateSucceeds()
    {
        NewGame();
        Context.command = Data.Command("talk");
        // Seeds, draws the roll and reseeds, so Judge draws the same roll. It succeeds exactly
        // when the roll is below the rate of 74.
        Random.InitState(3);
        int roll = Random.Range(0, 100);
        Random.InitState(3);

        JudgeResult result = JudgeService.Judge(Context);

        Assert.Equal((74, roll, roll < 74), (result.successRate, result.roll, result.success));
    }

    [Fact]
    public void TurnsCountDownAndTheDayChanges()
    {
        NewGame();
        PlayTurns(9);
        Assert.Equal("1", Text("Turn"));

        // The tenth play of day 1 ends the day. The last two dialogue lines are the end-of-day
        // line and the new-day line.
        Input("click Command1");
        var lines = SkipDialogue();

        Assert.Equal("Day 2", Text("Day"));
        Assert.Equal((2, "2"), (TurnManager.Instance.CurrentTurn, Text("Turn")));
        Assert.Equal(new[] { "That's enough for today.", "A new day. How about a walk first?" }, lines.TakeLast(2));
        Assert.Equal(0f, GameObject.Find("FadeOverlay").GetComponent<Image>().color.a);
    }

    [Fact]
    public void GameEndsAfterTheLastDayAndLoadsTheResult()
    {
        NewGame();
        // Twelve plays in all end the game. The stored result records three days.
        PlayTurns(11);
        Input("click Command1");
        var lines = SkipDialogue();

        Assert.Equal(PersistentRoot.Instance.Recognition.Resolve("Thank you for everything, {You}."), lines.Last());
        Assert.Equal(3, PersistentRoot.Instance.ResultStore.CurrentResult.totalDay);
        Assert.Equal("3", Text("ResultDays"));
    }

    [Fact]
    public void DemoEndsOnItsDayAndReturnsToTheTitle()
    {
        NewGame();
        // With the demo end day set to 2, the tenth play reaches that day and the game returns to
        // the title instead of going on.
        Scenes.Set(Find<DemoManager>(), "demoEndDay", 2);
        PlayTurns(9);

        Input("click Command1");
        var lines = SkipDialogue();

        Assert.StartsWith("That is all for the demo.", lines.Last());
        Assert.Equal("- Title -", Text("TitleLogo"));
    }

    [Fact]
    public void ResultScreenShowsTheGame()
    {
        NewGame();
        PlayTurns(12);
        GameResultData result = PersistentRoot.Instance.ResultStore.CurrentResult;

        Assert.Equal(result.trust.ToString(), Text("ResultTrust"));
        Assert.Equal(result.burstCount.ToString(), Text("ResultBursts"));
        Assert.Equal(result.burstTagCommandCount.ToString(), Text("ResultTagged"));
        Assert.Equal(result.specialCommandCount.ToString(), Text("ResultSpecial"));
        Assert.Equal($"{result.burstRate:P1}", Text("ResultBurstRate"));
        Assert.Equal(result.favoriteBurstCommand?.displayName ?? "-", Text("ResultFavorite"));
        Assert.Equal(PersistentRoot.Instance.Recognition.Resolve("See you tomorrow, {You}."), Text("Farewell"));
        // On the result screen, the BGM source is the only one that may still be playing.
        Assert.DoesNotContain(Object.FindObjectsOfType<AudioSource>(), s => s.name != "BGM" && s.isPlaying);
    }

    [Fact]
    public void CommandLogKeepsTheLatestRows()
    {
        NewGame();
        // After six plays the log shows five rows. The newest row matches the last history entry's
        // success icon and resolved name.
        PlayTurns(6);

        var rows = Find<CommandLogUI>().GetComponentsInChildren<CommandLogItem>();
        Assert.Equal(5, rows.Length);
        var log = CommandLogManager.Instance.History.Last();
        var icon = rows.Last().GetComponentInChildren<RawImage>();
        Assert.Equal(log.judge.success ? "log_success" : "log_fail", icon.texture.name);
        Assert.Equal(PersistentRoot.Instance.Recognition.Resolve(log.command.displayName), rows.Last().GetComponentInChildren<TMPro.TMP_Text>().text);
    }

    [Fact]
    public void CountersShowBurstsPerCommandAndUsesPerTag()
    {
        NewGame();
        // A rate of 200 makes relax succeed and burst, so its burst counter and tag counts become
        // 1.
        Data.Command("relax").baseSuccessRate = 200;
        Play("relax");

        Assert.Equal("1", Text("CounterBurst_relax"));
        Assert.Equal("Cute", Text("TagTitle_Cute"));
        Assert.Equal("1", Text("TagCount_Hypnosis"));
    }

    [Fact]
    public void InterfaceHidesAndComesBack()
    {
        NewGame();
        Input("click HideUIButton");
        Assert.Equal(0f, GameObject.Find("GameplayUI").GetComponent<CanvasGroup>().alpha);
        // While hidden, the panel's alpha is 0 and card clicks are refused.
        Assert.False(Host.Handle("click Command1"));

        Input("click ShowUIButton");
        Assert.Equal(1f, GameObject.Find("GameplayUI").GetComponent<CanvasGroup>().alpha);
        Assert.Null(GameObject.Find("RestoreUI"));
    }
}
