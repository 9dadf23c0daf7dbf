/*
 * Tracks one burst at a time for the current target. A burst starts when Voltage reaches Max
 * through CheckBurst, which also resets Voltage to 0, or unconditionally through ForceBurst, and
 * it lasts until EndBurst. Starting a burst snapshots the command the CommandManager currently
 * holds, appends the record to the history and counts each of its tags. Listeners hear OnBurst
 * after the record is stored and OnBurstEnded when the burst is closed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BurstManager : MonoBehaviour
{
    [SerializeField]
    private CommandManager commandManager;

    [SerializeField]
    private int max = 100;

    /// <summary>
    /// Every burst that started, oldest first; CurrentBurst is the same object as the last entry.
    /// </summary>
    private readonly List<BurstInfo> history = new List<BurstInfo>();

    /// <summary>
    /// Per-tag burst totals keyed by tag object reference, so GetBurstCount for a tag reads one
    /// entry instead of walking the history.
    /// </summary>
    private readonly Dictionary<CommandTagData, int> burstTagCounts = new Dictionary<CommandTagData, int>();

    public bool IsBurst { get; private set; }

    public bool CanBurst
    {
        // Reads the live Voltage: with Max 100, a Voltage of 100 or 130 qualifies and 99 does not.
        get { return ParameterManager.Instance.Target.parameter.Voltage >= Max; }
    }

    public int Max
    {
        get
        {
            return max;
        }
    }

    public event Action OnBurst;
    public event Action OnBurstEnded;

    public BurstInfo CurrentBurst { get; private set; }

    public IReadOnlyList<BurstInfo> History
    {
        get { return history; }
    }

    public void CheckBurst()
    {
        if (IsBurst){
            return;
        }
        if (!CanBurst) {
            return;
        }

        ParameterManager.Instance.Target.parameter.Voltage = 0;
        BeginBurst();
    }

    public void ForceBurst()
    {
        if (IsBurst) {
            return;
        }

        BeginBurst();
    }

    /// <summary>
    /// Both guards return before IsBurst is set, so a missing manager or command leaves no burst,
    /// no history entry and no event.
    /// </summary>
    private void BeginBurst()
    {
        if (commandManager == null) {
            Debug.LogError("BurstManager : CommandManager is null.");
            return;
        }

        CommandData command = commandManager.CurrentCommand;
        if (command == null) {
            Debug.LogError("BurstManager : CurrentCommand is null.");
            return;
        }

        IsBurst = true;

        CommandSnapshot commandSnapshot = new CommandSnapshot
        {
            id = command.commandId,
            displayName = command.displayName,
            category = command.category,

            // コマンドタグ実体への参照をコピー
            tags = new List<CommandTagData>(command.Tags)
        };

        CurrentBurst = new BurstInfo
        {
            command = commandSnapshot
        };

        // A tag listed twice on the command is counted twice; null tags are skipped.
        foreach (CommandTagData tag in commandSnapshot.tags)
        {
            if (tag == null) {
                continue;
            }

            if (!burstTagCounts.ContainsKey(tag)) {
                burstTagCounts[tag] = 0;
            }

            burstTagCounts[tag]++;
        }

        history.Add(CurrentBurst);
        OnBurst?.Invoke();
    }

    public void EndBurst()
    {
        if (!IsBurst) {
            return;
        }

        // CurrentBurst is left as it is, so it still refers to the finished burst afterwards.
        IsBurst = false;
        OnBurstEnded?.Invoke();
    }

    public int GetBurstCount(CommandTagData tag)
    {
        if (tag == null || !burstTagCounts.TryGetValue(tag, out int count)) {
            return 0;
        }

        return count;
    }

    public int GetBurstCount(CommandData command)
    {
        if (command == null){
            return 0;
        }

        int count = 0;

        // Matches on the snapshot's id string, so the count does not depend on the command being
        // the same object instance.
        foreach (BurstInfo burst in history)
        {
            if (burst?.command == null) {
                continue;
            }

            if (burst.command.id == command.commandId) {
                count++;
            }
        }

        return count;
    }
}
