/*
 * Fills one timeline row's text fields from a BurstTimelineItem with the command's display name
 * and the day and turn numbers.
 */
using TMPro;
using UnityEngine;

public class BurstTimelineItemView
    : MonoBehaviour
{
    [SerializeField]
    private TMP_Text commandName;

    [SerializeField]
    private TMP_Text day;

    [SerializeField]
    private TMP_Text turn;

    public void Initialize(BurstTimelineItem item)
    {
        // item.command must be non-null; TimelineRecorder only adds items that have a command.
        commandName.text = item.command.displayName;

        day.text = $"{item.day}";

        turn.text = $"{item.turn}";
    }
}
