/*
 * Turns colon-separated event strings from a model into actions. The first field chooses sound
 * effect, voice, motion or persistent-effect handling, and the remaining fields are its arguments.
 * Blank strings are dropped, and an unknown or differently cased first field only logs a warning.
 */
using System;
using UnityEngine;

public class Live2DMotionEventDispatcher : MonoBehaviour
{
    [SerializeField]
    private Live2DController live2D;

    public void Receive(string value)
    {
        if (string.IsNullOrWhiteSpace(value)) {
            return;
        }

        string[] parts = value.Split(':');

        // For example, "SE:click" splits into two parts and plays the sound effect named click.
        switch (parts[0])
        {
            case "SE":
                PlaySE(parts);
                return;
            case "VOICE":
                PlayVoice(parts);
                return;
            case "MOTION":
                PlayMotion(parts);
                return;
            case "EFFECT":
                ChangePersistentEffect(parts);
                return;
            default:
                Debug.LogWarning("Unknown Live2D event : " + value + ", modelName: " + live2D.GetCurrentModelName() + " ");
                return;
        }
    }

    private void PlaySE(string[] parts)
    {
        // Exactly two parts are required, so a name that contains a colon, such as "SE:a:b", is
        // rejected with a warning.
        if (parts.Length != 2) {
            Debug.LogWarning("Invalid Live2D SE event.");
            return;
        }

        PersistentRoot.Instance.Audio.PlaySE(parts[1]);
    }

    private void PlayVoice(string[] parts)
    {
        if (parts.Length != 2) {
            Debug.LogWarning("Invalid Live2D Voice event.");
            return;
        }

        PersistentRoot.Instance.Audio.PlayVoice(parts[1]);
    }

    private void PlayMotion(string[] parts)
    {
        // Any fields after the motion id are ignored.
        if (parts.Length < 2) {
            return;
        }

        live2D.PlayMotion(parts[1], Live2DMotionPlayMode.Force);
    }

    private void ChangePersistentEffect(string[] parts)
    {
        if (parts.Length < 3) {
            return;
        }

        // The type name is matched ignoring case. The third field turns the effect on only when it
        // reads On in any case; any other text turns it off.
        if (!Enum.TryParse(parts[1], true, out Live2DPersistentEffectType type)) {
            Debug.LogWarning("Unknown effect type : " + parts[1]);
            return;
        }

        bool value = parts[2].Equals("On", StringComparison.OrdinalIgnoreCase);
        live2D.SetPersistentEffect(type, value);
    }
}
