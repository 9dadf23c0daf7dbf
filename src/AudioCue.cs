/*
 * Describes one playable sound: its clips, mixer group, loop flag, base pitch, and the optional
 * ranges for random pitch and volume. Callers ask GetClip for the clip to play. It returns the
 * first entry when random selection is off or only one clip exists. Otherwise it picks at random
 * and avoids returning the same clip twice in a row, using lastClip.
 */
using UnityEngine;

[CreateAssetMenu(
    menuName = "Audio/Audio Cue",
    fileName = "AudioCue")]
public class AudioCue : ScriptableObject
{
    public string cueId;

    public AudioCategory category;

    public AudioClip[] clips;

    public UnityEngine.Audio.AudioMixerGroup mixerGroup;

    public bool loop;

    [Range(0.5f, 2f)]
    public float pitch = 1f;

    [Header("Random Pitch")]
    public bool randomPitch;

    public Vector2 pitchRange =
        new Vector2(0.95f, 1.05f);

    [Header("Random Volume")]
    public bool randomVolume;

    public Vector2 volumeRange =
        new Vector2(0.95f, 1f);

    public float fadeTime = 0.5f;

    [Header("Random Clip")]
    public bool randomClip = true;

    /// <summary>
    /// Private and without SerializeField, so it is not saved with the asset. It is shared by every
    /// caller of this cue instance.
    /// </summary>
    private AudioClip lastClip;

    public AudioClip GetClip()
    {
        if (clips == null ||
            clips.Length == 0)
        {
            return null;
        }

        // Normal playback
        if (!randomClip ||
            clips.Length == 1)
        {
            lastClip = clips[0];
            return lastClip;
        }

        // Avoid repeating the same clip
        AudioClip clip;

        // Rerolls until the pick differs from the last one, while any entry differs from it.
        do
        {
            clip = clips[
                Random.Range(
                    0,
                    clips.Length
                )
            ];
        }
        // With clips {A, A} and lastClip A, Exists finds no other entry, so the loop stops after
        // one pick instead of spinning forever.
        while (
            clips.Length > 1 &&
            clip == lastClip &&
            System.Array.Exists(clips, c => c != lastClip)
        );

        lastClip = clip;

        return clip;
    }
}
