using DG.Tweening;
using UnityEngine;

/// <summary>
/// Plays BGM and voice on single dedicated sources and SE on pooled sources, resolving string IDs
/// through the cue database.
/// </summary>
public class AudioManager : MonoBehaviour
{
    // Singleton
    public static AudioManager Instance
    {
        get;
        private set;
    }

    [Header("BGM")]
    [SerializeField]
    private AudioSource bgmSource;

    [Header("Voice")]
    [SerializeField]
    private AudioSource voiceSource;

    [Header("SE")]
    [SerializeField]
    private AudioSourcePool sePool;

    [Header("Database")]
    [SerializeField]
    private AudioCueDatabase cueDatabase;

    private Tween bgmFadeTween;

    private void Awake()
    {
        // Singleton initialization
        Instance = this;
    }

    // Start playing BGM with the specified cue
    public void PlayBGM(AudioCue cue)
    {
        // Invalid cue
        if (cue == null)
        {
            return;
        }

        // Get audio clip
        AudioClip clip = cue.GetClip();

        // Invalid clip
        if (clip == null)
        {
            return;
        }

        // Stop any BGM fade tween before changing BGM
        KillBGMFade();

        // Stop current BGM
        bgmSource.Stop();

        // Apply common audio settings
        ApplyCommonSettings(
            bgmSource,
            cue,
            false,
            false
        );

        // Assign BGM clip
        bgmSource.clip = clip;

        // Apply loop setting
        bgmSource.loop = cue.loop;

        // Set normal volume
        bgmSource.volume = 1f;

        // Start playback
        bgmSource.Play();
    }

    // Get BGM cue from database and start playback
    public void PlayBGM(string cueId)
    {
        // Get BGM cue
        AudioCue cue =
            GetCue(
                cueId,
                AudioCategory.BGM
            );

        // Cue not found
        if (cue == null)
        {
            return;
        }

        // Start BGM playback
        PlayBGM(cue);
    }

    // Stop BGM immediately
    public void StopBGM()
    {
        // Stop any BGM fade tween before stopping BGM
        KillBGMFade();

        // Stop BGM
        bgmSource.Stop();
    }

    // Fade out BGM
    public void FadeOutBGM(
        float duration,
        System.Action finished = null
    )
    {
        KillBGMFade();

        bgmFadeTween = bgmSource
            .DOFade(0f, duration)
            .SetUpdate(true)
            .OnComplete(() =>
            {
                bgmSource.Stop();
                bgmFadeTween = null;
                finished?.Invoke();
            });
    }

    // Play BGM with fade in
    public void FadeInBGM(
        AudioCue cue,
        float duration)
    {
        // Invalid cue
        if (cue == null)
        {
            return;
        }

        // Get audio clip
        var clip = cue.GetClip();

        // Invalid clip
        if (clip == null)
        {
            return;
        }

        KillBGMFade();

        // Stop current BGM
        bgmSource.Stop();

        // Apply common audio settings
        ApplyCommonSettings(
            bgmSource,
            cue,
            false,
            false
        );

        // Assign BGM clip
        bgmSource.clip = clip;

        // Apply loop setting
        bgmSource.loop = cue.loop;

        // Start silent playback
        bgmSource.volume = 0f;

        // Start playback
        bgmSource.Play();

        // Start fade in
        bgmFadeTween = bgmSource
            .DOFade(1f, duration)
            .SetUpdate(true)
            .OnComplete(() =>
            {
                bgmFadeTween = null;
            });
    }

    // Start BGM playback by cue ID with fade in
    public void FadeInBGM(
        string cueId,
        float duration)
    {
        // Get BGM cue by ID
        var cue =
            GetCue(
                cueId,
                AudioCategory.BGM);

        // Cue not found
        if (cue == null)
        {
            return;
        }

        // Start fade in playback
        FadeInBGM(
            cue,
            duration);
    }

    private void KillBGMFade()
    {
        // No active tween
        if (bgmFadeTween == null)
        {
            return;
        }

        // Kill current tween
        bgmFadeTween.Kill();

        // Clear reference
        bgmFadeTween = null;
    }

    public void PlayVoice(AudioCue cue)
    {
        if (cue == null)
        {
            return;
        }

        AudioClip clip = cue.GetClip();

        if (clip == null)
        {
            return;
        }

        // Stop any voice clip based on 1 line 1 voice
        voiceSource.Stop();

        // Apply common audio settings
        ApplyCommonSettings(
            voiceSource,
            cue,
            false,
            false
        );

        voiceSource.clip = clip;

        // Voice playback does not overlap
        voiceSource.loop = false;

        // Set normal volume
        voiceSource.volume = 1f;

        // Start playback
        voiceSource.Play();
    }

    // Start voice playback by cue ID
    public void PlayVoice(string cueId)
    {
        // Get voice cue by ID
        AudioCue cue =
            GetCue(
                cueId,
                AudioCategory.Voice);

        // Cue not found
        if (cue == null)
        {
            return;
        }

        PlayVoice(cue);
    }

    // Stop any voice clip based on 1 line 1 voice
    public void StopVoice()
    {
        voiceSource.Stop();

        // Clearing the clip keeps a later Play without a new clip from replaying the old line.
        voiceSource.clip = null;
    }

    public bool IsVoicePlaying
    {
        get
        {
            return
                voiceSource != null &&
                voiceSource.isPlaying;
        }
    }

    // Start playing SE with the specified cue
    public void PlaySE(AudioCue cue)
    {
        // Invalid cue
        if (cue == null)
        {
            return;
        }

        // Get audio clip
        AudioClip clip = cue.GetClip();

        // Invalid clip
        if (clip == null)
        {
            return;
        }

        // Get available SE source from pool
        AudioSource source =
            sePool.Get();

        // Apply common audio settings
        ApplyCommonSettings(
            source,
            cue,
            true,
            true
        );

        // SE is one shot playback
        source.loop = false;

        // Play one shot clip
        source.PlayOneShot(clip);
    }

    // Get SE cue from database and start playback
    public void PlaySE(string cueId)
    {
        // Get SE cue
        AudioCue cue =
            GetCue(
                cueId,
                AudioCategory.SE
            );

        // Cue not found
        if (cue == null)
        {
            return;
        }

        // Start SE playback
        PlaySE(cue);
    }

    // Stop all SE and return sources to pool
    public void StopAllSE()
    {
        // Stop all SE and return active sources to pool
        sePool.StopAll();
    }

    // Apply audio settings shared by BGM, Voice, and SE
    // Random pitch and random volume are applied
    // only when explicitly requested
    private void ApplyCommonSettings(
        AudioSource source,
        AudioCue cue,
        bool useRandomPitch,
        bool useRandomVolume
    )
    {
        // Assign mixer output group
        source.outputAudioMixerGroup =
            cue.mixerGroup;

        // Apply pitch
        source.pitch =
            useRandomPitch && cue.randomPitch
                ? Random.Range(
                    cue.pitchRange.x,
                    cue.pitchRange.y
                  )
                : cue.pitch;

        // Apply volume
        source.volume =
            useRandomVolume && cue.randomVolume
                ? Random.Range(
                    cue.volumeRange.x,
                    cue.volumeRange.y
                  )
                : 1f;
    }

    // Helper for cue lookup with category validation
    private AudioCue GetCue(
        string cueId,
        AudioCategory category
    )
    {
        if (cueDatabase == null)
        {
            Debug.LogError(
                "AudioCueDatabase is not assigned.");
            return null;
        }

        return
            cueDatabase.Get(
                cueId,
                category
            );
    }

    private void OnDestroy()
    {
        KillBGMFade();
    }
}
