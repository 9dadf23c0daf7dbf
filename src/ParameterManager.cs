/*
 * Single scene-wide instance that adds a parameter change to the target's values, checks for a
 * burst, clamps each value to 0–100 and refreshes the gauge UI. A second instance destroys its own
 * GameObject.
 */
using UnityEngine;

/// <summary>
/// AIが返した変化量を受け取り、
/// 対象(艦娘)のパラメータへ反映する。
/// </summary>
public class ParameterManager : MonoBehaviour
{
    public static ParameterManager Instance { get; private set; }

    public TargetStatus Target
    {
        get {
            return target;
        }
    }

    [SerializeField]
    private TargetStatus target;

    [SerializeField]
    public BurstManager Burst;

    private void Awake()
    {
        if (
            Instance != null &&
            Instance != this
        ){
            Destroy(gameObject);
            return;
        }

        Instance = this;
    }

    public void Apply(ParameterCommand command)
    {
        Apply(command.change);
    }

    public void Apply(ParameterChange change)
    {
        target.parameter.Trust += change.trust;
        target.parameter.Hypnosis += change.hypnosis;
        target.parameter.Voltage += change.voltage;
        target.parameter.Alert += change.alert;

        // The burst check sees the unclamped sum. Voltage 90 plus 20 gives 110, which triggers a
        // burst and resets Voltage to 0; without a burst, 110 is clamped to 100.
        Burst.CheckBurst();
        ClampParameters();
        UIManager.Instance.UpdateGauge(target.parameter);
    }

    private void ClampParameters()
    {
        target.parameter.Trust = Mathf.Clamp(
            target.parameter.Trust,
            0,
            100
        );

        target.parameter.Hypnosis = Mathf.Clamp(
            target.parameter.Hypnosis,
            0,
            100
        );

        target.parameter.Voltage = Mathf.Clamp(
            target.parameter.Voltage,
            0,
            100
        );

        target.parameter.Alert = Mathf.Clamp(
            target.parameter.Alert,
            0,
            100
        );
    }
}
