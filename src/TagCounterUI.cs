/*
 * Displays tag usage counts in views set up in the inspector. Start subscribes to the tag counter
 * and draws each view once, each change then redraws the matching view, and OnDestroy
 * unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class TagCounterUI : MonoBehaviour
{
    [SerializeField]
    private List<TagCounterView> views;

    private GameProgress progress;

    private void Start()
    {
        progress = PersistentRoot.Instance.GameProgress;

        progress.TagCounter.OnChanged += UpdateUI;

        foreach (var view in views)
        {
            // Views without a tag are skipped with a warning and are not drawn here.
            if (view.tag == null)
            {
                Debug.LogWarning($"{view} にTagが設定されていません。");
                continue;
            }

            UpdateUI(
                view.tag,
                progress.TagCounter.Get(view.tag));
        }
    }

    private void OnDestroy()
    {
        progress.TagCounter.OnChanged -= UpdateUI;
    }

    private void UpdateUI(
        CommandTagData tag,
        int value)
    {
        var view = views.Find(
            v => v.tag == tag);

        if (view == null)
        {
            return;
        }

        view.text.text = $"{value}";

        // The title is set only for a nonzero count, so an unused tag keeps whatever title the
        // view already had.
        if (value == 0)
        {
            return;
        }

        view.title.text = tag.displayName;
    }
}
