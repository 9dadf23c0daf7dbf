/*
 * Drives the gameplay HUD: four sliders with number labels show a target's trust, hypnosis,
 * voltage and alert, and two text labels show the day and turn. Start subscribes the day and turn
 * labels to TurnManager events, so TurnManager.Instance must already be set when this Start runs.
 * The gauges change only when a caller passes a TargetParameter to UpdateGauge. The static
 * Instance is set in Awake, and categoryInfos holds the display data for each command category.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance { get; private set; }

    [Header("Gauge")]
    [SerializeField]
    private Slider trustSlider;

    [SerializeField]
    private Slider hypnosisSlider;

    [SerializeField]
    private Slider voltageSlider;

    [SerializeField]
    private Slider alertSlider;

    [Header("Value")]
    [SerializeField]
    private TextMeshProUGUI trustValueText;

    [SerializeField]
    private TextMeshProUGUI hypnosisValueText;

    [SerializeField]
    private TextMeshProUGUI voltageValueText;

    [SerializeField]
    private TextMeshProUGUI alertValueText;

    [SerializeField]
    private Button nextButton;

    [Header("Stage")]
    [SerializeField]
    private TextMeshProUGUI dayText;

    [SerializeField]
    private TextMeshProUGUI turnText;

    [SerializeField]
    public List<CommandCategoryInfo> categoryInfos;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // These handlers are not unsubscribed anywhere in this class.
        TurnManager.Instance.OnDayChanged += UpdateDay;
        TurnManager.Instance.OnTurnChanged += UpdateTurn;
    }

    public void UpdateGauge(TargetParameter target)
    {
        trustSlider.value = target.Trust;
        trustValueText.text = target.Trust.ToString();

        hypnosisSlider.value = target.Hypnosis;
        hypnosisValueText.text = target.Hypnosis.ToString();

        voltageSlider.value = target.Voltage;
        voltageValueText.text = target.Voltage.ToString();

        alertSlider.value = target.Alert;
        alertValueText.text = target.Alert.ToString();
    }

    public void UpdateTurn(int turn)
    {
        turnText.text = turn.ToString();
    }

    public void UpdateDay(int day)
    {
        // A day of 3 shows as "Day 3", while a turn shows only the bare number.
        dayText.text = $"Day {day}";
    }

    public void ShowNextButton(bool visible)
    {
        // Hiding deactivates the button's whole GameObject, not just its interactivity.
        nextButton.gameObject.SetActive(visible);
    }
}

/// <summary>
/// Serializable, so each category's name, tint and icon can be edited in the inspector list.
/// </summary>
[Serializable]
public class CommandCategoryInfo
{
    public CommandCategory category;
    public string displayName;
    public Color color;
    public Texture2D icon;
}
