// Stand-in for Unity's assets and audio: AudioClip, AudioSource, AudioMixer, AudioMixerGroup,
// AnimationClip, Sprite and Textures as blank named placeholders. No sound is made; a source
// counts as playing while its clip's length has not passed on the engine's clock.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Audio;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public sealed class AnimationClip : Object
    {
    }

    public sealed class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public AudioMixerGroup outputAudioMixerGroup;

        private float playStart = -1f;
        private readonly List<(AudioClip clip, float volume, float end)> shots = new List<(AudioClip, float, float)>();

        private bool ClipPlaying => playStart >= 0f && clip != null && (loop || Time.realtimeSinceStartup - playStart < clip.length);

        public bool isPlaying => ClipPlaying || shots.Any(s => s.end > Time.realtimeSinceStartup);

        /// <summary>
        /// What this source is sounding now, each with its volume (not Unity API; for the host).
        /// </summary>
        public IEnumerable<(AudioClip clip, float volume)> Playing =>
            (ClipPlaying ? new[] { (clip, volume) } : new (AudioClip, float)[0])
            .Concat(shots.Where(s => s.end > Time.realtimeSinceStartup).Select(s => (s.clip, volume * s.volume)));

        public void Play() => playStart = Time.realtimeSinceStartup;

        public void Stop()
        {
            playStart = -1f;
            shots.Clear();
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip != null)
            {
                shots.Add((clip, volumeScale, Time.realtimeSinceStartup + clip.length));
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }

    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}
