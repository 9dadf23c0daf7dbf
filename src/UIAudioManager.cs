/*
 * Plays UI sound effects: Awake indexes the inspector cues by effect type, and Play picks a random
 * clip from the requested cue and plays it with that cue's pitch and volume.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIAudioManager : MonoBehaviour
{
    [SerializeField]
    private AudioSource source;

    [SerializeField]
    private List<UIAudioCue> cues;

    private Dictionary<UISE, UIAudioCue> table;

    public static UIAudioManager Instance { get; private set; }

    void Awake()
    {
        Instance = this;
        // ToDictionary throws if two cues share a type.
        table = cues.ToDictionary(c => c.type);
    }

    public void Play(UISE se)
    {
        if (!table.TryGetValue(se, out var cue))
        {
            return;
        }

        var clip = cue.clips[UnityEngine.Random.Range(0, cue.clips.Length)];
        source.pitch = cue.pitch;
        source.PlayOneShot(clip, cue.volume);
    }
}
