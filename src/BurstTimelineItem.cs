/*
 * One recorded command result: the day and turn it ran on, the command, and whether it succeeded,
 * burst or triggered a rare outcome.
 */
using UnityEngine;

public class BurstTimelineItem
{
    public int day;
    public int turn;

    public CommandData command;

    public bool success;

    public bool burst;

    public bool rare;
}
