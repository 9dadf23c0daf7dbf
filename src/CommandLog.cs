/*
 * Serializable record of one executed command: the command, its judge result, burst and rare
 * flags, and turn and day.
 */
using System;
using UnityEngine;

[Serializable]
public class CommandLog
{
    public CommandData command;

    public JudgeResult judge;

    public bool burst;
    public bool rare;

    public int turn;
    public int day;
}
