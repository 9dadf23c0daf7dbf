/*
 * Singleton that owns the player's settings. Awake loads them from PlayerPrefs as JSON and pushes
 * them to the audio mixer and the screen mode. Each setter clamps its value, then applies, saves
 * and raises OnChanged, so listeners run after the change is in effect and stored, and
 * ResetToDefault follows the same order. Apply alone changes sound and display without saving,
 * which the settings screen uses while its sliders move.
 */
using UnityEngine;
using UnityEngine.Audio;

public class ConfigManager : MonoBehaviour
{
    public static ConfigManager Instance { get; private set; }

    public ConfigData Data { get; private set; } = new ConfigData();

    public event System.Action OnChanged;
    [SerializeField]
    private AudioMixer mixer;
    [SerializeField]
    private ConfigUI ui;

    const string SaveKey = "Config";
    void Awake()
    {
        // A second instance destroys its own object and returns before touching Instance or the
        // settings, so the first one keeps ownership.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;

        Load();
        Apply();
    }

    public void OpenUI()
    {
        ui?.Open();
    }

    public void Save()
    {
        var json = JsonUtility.ToJson(Data);
        PlayerPrefs.SetString(SaveKey, json);
        PlayerPrefs.Save();
    }

    public void Load()
    {
        // With no saved key, or JSON that parses to null, the defaults are used.
        if (!PlayerPrefs.HasKey(SaveKey))
        {
            Data = new ConfigData();
            return;
        }

        var json = PlayerPrefs.GetString(SaveKey);

        var data = JsonUtility.FromJson<ConfigData>(json);

        Data = data ?? new ConfigData();
    }

    public void ResetToDefault()
    {
        // The defaults replace the whole record, so fullscreen resets along with every volume.
        Data = new ConfigData();

        Apply();
        Save();
        OnChanged?.Invoke();

    }

    public void Apply()
    {
        ApplyAudio();
        ApplyDisplay();
    }

    private void ApplyAudio()
    {
        // ※ パラメーター名は AudioMixer と一致させる

        SetMixerVolume("MasterVolume", Data.masterVolume);
        SetMixerVolume("BGMVolume", Data.bgmVolume);
        SetMixerVolume("SEVolume", Data.seVolume);
        SetMixerVolume("VoiceVolume", Data.voiceVolume);
        SetMixerVolume("UIVolume", Data.uiVolume);

    }

    private void ApplyDisplay()
    {
        Screen.fullScreenMode = Data.fullscreen ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed;
    }

    public void SetMasterVolume(float value)
    {
        Data.masterVolume = Mathf.Clamp01(value);

        ApplyAndSave();
    }

    public void SetBGMVolume(float value)
    {
        Data.bgmVolume = Mathf.Clamp01(value);

        ApplyAndSave();
    }

    public void SetSEVolume(float value)
    {
        Data.seVolume = Mathf.Clamp01(value);

        ApplyAndSave();
    }

    public void SetVoiceVolume(float value)
    {
        Data.voiceVolume = Mathf.Clamp01(value);

        ApplyAndSave();
    }

    public void SetUIVolume(float value)
    {
        Data.uiVolume = Mathf.Clamp01(value);

        ApplyAndSave();
    }

    public void SetFullscreen(bool value)
    {
        Data.fullscreen = value;
        ApplyAndSave();
    }

    public void ToggleFullscreen()
    {
        SetFullscreen(!Data.fullscreen);
    }

    /// <summary>
    /// Shared tail of every setter: apply, then persist, then notify.
    /// </summary>
    void ApplyAndSave()
    {
        Apply();
        Save();
        OnChanged?.Invoke();
    }
    private void SetMixerVolume(string parameter, float value)
    {
        // Without an assigned mixer, the audio settings are skipped silently, while the display
        // setting still applies.
        if (mixer == null)
        {
            return;
        }

        // The volume is mapped to decibels, and the floor of 0.0001 keeps log10 away from zero,
        // giving -80 dB at the floor, 0 dB at 1 and about -6 dB at 0.5.
        float clamped = Mathf.Clamp(value, 0.0001f, 1f);

        float db = Mathf.Log10(clamped) * 20f;

        mixer.SetFloat(parameter, db);
    }
}
