/*
 * Keeps the current game result plus an ordered list of every result set since the last Clear.
 * Null results are logged and ignored, leaving the previous current result in place. ClearCurrent
 * drops only the current reference; the history keeps that result.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameResultStore : MonoBehaviour
{
    public GameResultData CurrentResult { get; private set; }

    private readonly List<GameResultData> history = new();

    public IReadOnlyList<GameResultData> History => history;

    public void SetResult(GameResultData result)
    {
        if (result == null)
        {
            Debug.LogWarning("GameResultStore : result is null.");
            return;
        }

        CurrentResult = result;

        history.Add(result);
    }

    public void ClearCurrent()
    {
        CurrentResult = null;
    }

    public void Clear()
    {
        CurrentResult = null;

        history.Clear();
    }
}
