/*
 * Shows command statistics in views set up in the inspector. On Start it takes the game progress
 * from the persistent root, subscribes to the counter's change event and draws every view once
 * from current statistics; after that each change redraws only the view whose command matches. It
 * unsubscribes on destroy.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CommandCounterUI : MonoBehaviour
{
    [SerializeField]
    private List<CommandCounterView> views;

    [SerializeField]
    GameProgress progress;

    void Start()
    {
        // The serialized progress field is overwritten here, so any value assigned in the
        // inspector is replaced.
        progress = PersistentRoot.Instance.GameProgress;

        progress.CommandCounter.OnChanged += UpdateUI;

        foreach (var view in views)
        {
            // Calling Get here creates empty statistics for every configured command, so they
            // appear in GetAll afterward.
            UpdateUI(
                view.command,
                progress.CommandCounter.Get(view.command)
            );
        }
    }

    void OnDestroy()
    {
        progress.CommandCounter.OnChanged -= UpdateUI;
    }

    void UpdateUI(
        CommandData command,
        CommandStatistics stat)
    {
        // Only the first view with a matching command is updated; changes for commands without a
        // view are ignored.
        var view = views.Find(v => v.command == command);

        if (view == null)
        {
            return;
        }

        if (view.title != null)
        {
            view.title.text = command.displayName;
        }

        if (view.burstText != null)
        {
            view.burstText.text = stat.BurstCount.ToString();
        }



    }
}
