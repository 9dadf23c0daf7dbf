/*
 * Counts turns down within a day and days up across the game. EndTurn decrements the turn, and on
 * reaching zero it refills the turn from the stage's max turn, advances the day, and reports
 * whether play continues, moves to the next day or ends.
 */
using System;
using UnityEngine;

public class TurnManager : MonoBehaviour
{
    public static TurnManager Instance { get; private set; }
    public int CurrentDay { get; private set; }=1;
    /// <summary>
    /// The count starts at 10 whatever the stage's max turn is, and only a day rollover reads that
    /// value.
    /// </summary>
    public int CurrentTurn { get; private set; }=10;

    public event Action<int> OnTurnChanged;
    public event Action<int> OnDayChanged;

    void Awake()
    {
        Instance = this;
    }

    public StageState EndTurn()
    {
        CurrentTurn--;
        OnTurnChanged?.Invoke(CurrentTurn);

        if(CurrentTurn>0)
        {
            return StageState.Continue;
        }

        CurrentTurn=StageManager.Instance.Data.maxTurn;
        // On rollover, listeners see 0 first and then the refilled count.
        OnTurnChanged?.Invoke(CurrentTurn);
        CurrentDay++;
        OnDayChanged?.Invoke(CurrentDay);

        // With maxDay 3, ending day 3 makes CurrentDay 4 and returns GameEnd.
        if(CurrentDay>StageManager.Instance.Data.maxDay)
        {
            return StageState.GameEnd;
        }

        return StageState.NextDay;
    }
}
