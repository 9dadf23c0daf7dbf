/*
 * Debug key bindings on the AudioManager singleton: 1 plays the BGM cue, 2 plays the SE cue, 3
 * stops BGM, and 4 fades BGM out over one second.
 */
using UnityEngine;

public class AudioTest : MonoBehaviour
{
    [SerializeField]
    private AudioCue bgm;

    [SerializeField]
    private AudioCue se;

    [SerializeField]
    private EventSequence testSequence;

    /// <summary>
    /// Each key is checked separately, so several keys pressed in one frame all run in order.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            AudioManager.Instance
                .PlayBGM(bgm);
        }

        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            AudioManager.Instance
                .PlaySE(se);
        }

        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            AudioManager.Instance
                .StopBGM();
        }

        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            AudioManager.Instance
                .FadeOutBGM(1f);
        }
    }
}
