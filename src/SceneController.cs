/*
 * Switches the current view to a preset. It cross-fades the background first; once the fade
 * finishes, it plays the preset's BGM if it has one, then calls the caller's callback.
 */
using System;
using UnityEngine;

public class SceneController
    : MonoBehaviour
{
    [SerializeField] private BackgroundManager background;

    [SerializeField] private AudioManager audioManager;
    private void Awake()
    {
        // Awake replaces the serialized audio manager with the persistent root's, so the root must
        // already exist when this wakes.
        audioManager =PersistentRoot.Instance.Audio;
    }

    public void Change(
    ScenePreset preset,
    Action finished)
    {
        background.Change(
            preset.background,
            preset.fadeColor,
            preset.fadeTime,
            () =>
            {
                if (preset.bgm != null)
                {
                    audioManager.PlayBGM(
                        preset.bgm
                    );
                }

                finished?.Invoke();
            }
        );
    }
}
