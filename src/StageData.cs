/*
 * Asset holding a stage's event sequences for game start, day start, day end and game end, plus
 * turn and day limits that both default to 10.
 */
using UnityEngine;

[CreateAssetMenu(
    menuName = "Game/Stage")]
public class StageData : ScriptableObject
{
    public EventData GameStartSequence;

    public EventData DayStartSequence;

    public EventData DayEndSequence;

    public EventData GameEndSequence;

    public int maxTurn = 10;

    public int maxDay = 10;
}
