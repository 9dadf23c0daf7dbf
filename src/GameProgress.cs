/*
 * Holds run-wide progress: tag and command counters created fresh in Awake, and a burst timeline
 * list created with the object, with the latest instance as the static Instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameProgress : MonoBehaviour
{
    public static GameProgress Instance { get; private set; }

    public TagCounter TagCounter{ get; private set; }

    public CommandCounter CommandCounter { get; private set; }

    public List<BurstTimelineItem> Timeline { get; }
        = new List<BurstTimelineItem>();

    private void Awake()
    {
        Instance = this;
        TagCounter = new TagCounter();
        CommandCounter = new CommandCounter();
    }
}
