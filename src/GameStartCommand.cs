/*
 * Starts the game through the global flow manager, then calls onComplete immediately.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Game/EventCommands/GameStart")]
public class GameStartCommand : EventCommand
{
    public override void Execute(EventContext context, Action onComplete)
    {
        GameFlowManager.Instance.StartGame();

        onComplete?.Invoke();
    }
}
