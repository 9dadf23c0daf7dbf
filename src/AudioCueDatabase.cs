/*
 * Maps cue IDs to AudioCue assets from a serialized list. One lookup also checks that the cue has
 * an expected category. The ID dictionary is built on the first Get and then reused, so list
 * changes after that lookup are not seen. Unknown IDs and category mismatches log a warning and
 * return null. Null entries, blank IDs and duplicate IDs are left out of the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(
    menuName = "Audio/Audio Cue Database",
    fileName = "AudioCueDatabase")]
public class AudioCueDatabase : ScriptableObject
{
    [SerializeField]
    private List<AudioCue> cues = new List<AudioCue>();

    /// <summary>
    /// Null until the first lookup; BuildCacheIfNeeded fills it once.
    /// </summary>
    private Dictionary<string, AudioCue> cache;

    public AudioCue Get(string cueId)
    {
        if (string.IsNullOrWhiteSpace(cueId))
        {
            return null;
        }

        BuildCacheIfNeeded();

        if (cache.TryGetValue(cueId, out var cue))
        {
            return cue;
        }

        Debug.LogWarning(
            "AudioCue not found : " + cueId);

        return null;
    }

    public AudioCue Get(
        string cueId,
        AudioCategory expectedCategory
    )
    {
        // A missing ID has already been warned about inside this call, so only a category mismatch
        // is logged below.
        var cue = Get(cueId);

        if (cue == null)
        {
            return null;
        }

        if (cue.category != expectedCategory)
        {
            Debug.LogWarning(
                "AudioCue category mismatch : "
                + cueId
                + " / "
                + $"Expected={expectedCategory} "
                + $"Actual={cue.category}");

            return null;
        }

        return cue;
    }

    private void BuildCacheIfNeeded()
    {
        if (cache != null)
        {
            return;
        }

        cache = new Dictionary<string, AudioCue>();

        foreach (var cue in cues)
        {
            if (cue == null)
            {
                continue;
            }

            if (string.IsNullOrWhiteSpace(
                cue.cueId))
            {
                continue;
            }

            // With duplicate IDs, the earliest list entry wins; later ones only produce a warning.
            if (cache.ContainsKey(cue.cueId))
            {
                Debug.LogWarning(
                    "Duplicate AudioCue ID : "
                    + cue.cueId);

                continue;
            }

            cache.Add(
                cue.cueId,
                cue
            );
        }
    }
}
