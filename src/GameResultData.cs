/*
 * Data for one finished game: raw counters and parameter values, summary figures, and collections
 * of per-command statistics, tag counts, burst history and the success timeline. The collections
 * start empty, so builders can add to them directly.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class GameResultData
{
    public int successCount;
    public int failureCount;

    public int trust;
    public int hypnosis;
    public int voltage;
    public int alert;

    public CommandData favoriteCommand;
    public CommandTagData favoriteTag;

    public int totalDay;

    public int burstCount;

    public int burstTagCommandCount;

    public int specialCommandCount;

    /// <summary>
    /// A fraction of bursts per tagged-or-special execution; the result UI shows it as a
    /// percentage.
    /// </summary>
    public float burstRate;

    public CommandData favoriteBurstCommand;

    public Dictionary<CommandData, CommandStatistics> commandStatistics = new();

    public Dictionary<CommandTagData, int> tagCounts = new();

    public List<BurstInfo> burstHistory = new();

    public List<BurstTimelineItem> burstTimeline = new();
}
