/*
 * Asset defining one UI sound type with its candidate clips, a volume from 0 to 1 and a pitch from
 * 0.5 to 1.5, both defaulting to 1.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Audio/UI Audio Cue")]
public class UIAudioCue : ScriptableObject
{
    public UISE type;
    public AudioClip[] clips;
    
    [Range(0f, 1f)]
    public float volume = 1f;

    [Range(0.5f, 1.5f)]
    public float pitch = 1f;
}
