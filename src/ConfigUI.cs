/*
 * Settings screen with five volume sliders and percentage labels. It takes the manager singleton
 * in Awake and seeds the sliders without firing their events in Start. Only then does it
 * subscribe, so the first fill never writes back. Each slider change writes straight into the
 * manager's data and applies it without saving, and Close persists everything and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ConfigUI : MonoBehaviour
{
    [Header("Slider")]
    [SerializeField]
    private Slider masterSlider;

    [SerializeField]
    private Slider bgmSlider;

    [SerializeField]
    private Slider seSlider;

    [SerializeField]
    private Slider voiceSlider;

    [SerializeField]
    private Slider uiSlider;

    [Header("Value")]
    [SerializeField]
    private TMP_Text masterValue;

    [SerializeField]
    private TMP_Text bgmValue;

    [SerializeField]
    private TMP_Text seValue;

    [SerializeField]
    private TMP_Text voiceValue;

    [SerializeField]
    private TMP_Text uiValue;

    ConfigManager config;


    private void Awake()
    {
        // The manager must already exist when this runs, and if it does not, Initialize leaves the
        // sliders untouched.
        config = ConfigManager.Instance;
    }
    private void Start()
    {
        Initialize();

        // Subscribing after seeding means the start-up values trigger no Apply.
        masterSlider.onValueChanged.AddListener(OnMasterChanged);
        bgmSlider.onValueChanged.AddListener(OnBGMChanged);
        seSlider.onValueChanged.AddListener(OnSEChanged);
        voiceSlider.onValueChanged.AddListener(OnVoiceChanged);
        uiSlider.onValueChanged.AddListener(OnUIChanged);
    }

    void Initialize()
    {
        if (config == null)
        {
            return;
        }

        masterSlider.SetValueWithoutNotify(config.Data.masterVolume);
        bgmSlider.SetValueWithoutNotify(config.Data.bgmVolume);
        seSlider.SetValueWithoutNotify(config.Data.seVolume);
        voiceSlider.SetValueWithoutNotify(config.Data.voiceVolume);
        uiSlider.SetValueWithoutNotify(config.Data.uiVolume);

        RefreshTexts();
    }

    void RefreshTexts()
    {
        // Slider fractions show as whole percents, so 0.456 shows as 46%.
        masterValue.text = $"{masterSlider.value * 100:0}%";
        bgmValue.text = $"{bgmSlider.value * 100:0}%";
        seValue.text = $"{seSlider.value * 100:0}%";
        voiceValue.text = $"{voiceSlider.value * 100:0}%";
        uiValue.text = $"{uiSlider.value * 100:0}%";
    }

    public void OnMasterChanged(float value)
    {
        // Writing Data directly skips the manager's clamp, save and OnChanged, so the change is
        // stored only when Close runs.
        config.Data.masterVolume = value;
        config.Apply();
        RefreshTexts();
    }

    public void OnBGMChanged(float value)
    {
        config.Data.bgmVolume = value;
        config.Apply();
        RefreshTexts();
    }

    public void OnSEChanged(float value)
    {
        config.Data.seVolume = value;
        config.Apply();
        RefreshTexts();
    }

    public void OnVoiceChanged(float value)
    {
        config.Data.voiceVolume = value;
        config.Apply();
        RefreshTexts();
    }

    public void OnUIChanged(float value)
    {
        config.Data.uiVolume = value;
        config.Apply();
        RefreshTexts();
    }
    public void Close()
    {
        // Saving here is what persists the slider edits made while the panel was open.
        config.Save();

        gameObject.SetActive(false);
    }
    public void Open()
    {
        // Opening only activates the object and does not reseed the sliders from the data.
        gameObject.SetActive(true);
    }
}
