/*
 * Serializable settings record, where the volumes default to 1 and are clamped to 0..1 by the
 * manager's setters, and fullscreen defaults to on.
 */
using UnityEngine;
[System.Serializable]
public class ConfigData
{
    public float masterVolume = 1f;

    public float bgmVolume = 1f;

    public float seVolume = 1f;

    public float voiceVolume = 1f;

    public float uiVolume = 1f;

    public bool fullscreen = true;
}
