/*
 * Asset describing a view preset: an id, a background sprite, an optional BGM cue, and the fade
 * color and time. With a null bgm, SceneController skips the BGM call. The default fade is black,
 * 0.5s per half.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Scene/ScenePreset")]
public class ScenePreset
    : ScriptableObject
{
    public string sceneId;

    [Header("Background")]
    public Sprite background;

    [Header("Audio")]
    public AudioCue bgm;

    [Header("Fade")]
    public Color fadeColor
        = Color.black;

    public float fadeTime
        = 0.5f;
}
