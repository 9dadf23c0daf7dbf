/*
 * Checks the hand-off from play to the result screen and the title's continue option. The first
 * test runs twelve turns with every command's base rate raised, then matches the result screen's
 * timeline rows against the stored result and the first timeline entry.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HandOffTests : GameTest
{
    [Fact]
    public void ResultScreenListsEverySuccessfulCommand()
    {
        NewGame();
        foreach (CommandData command in Data.Commands)
        {
            command.baseSuccessRate = 200;
        }

        PlayTurns(12);

        GameResultData result = PersistentRoot.Instance.ResultStore.CurrentResult;
        // The row count is compared with the stored success count rather than with twelve, because
        // the success rate is clamped below 100 and some turns may still fail.
        Assert.Equal(result.successCount, Find<BurstTimelineView>().GetComponentsInChildren<BurstTimelineItemView>().Length);
        BurstTimelineItem first = PersistentRoot.Instance.GameProgress.Timeline[0];
        Assert.Equal(first.command.displayName, Text("RowCommand"));
        Assert.Equal("1", Text("RowDay"));
        Assert.Equal("10", Text("RowTurn"));
    }

    [Fact]
    public void ContinueWithoutCarryOverKeepsTheStartingStates()
    {
        Input("click CarryOverButton");

        Assert.Equal("Good morning, Sensei.", Text("Message"));
    }
}
