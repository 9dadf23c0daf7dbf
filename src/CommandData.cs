/*
 * Asset describing one command: localized name and description keys, tags, category, requirements
 * checked against the current state, draw weight, preview effects and messages, and the events
 * played on execution and on success or failure.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class CommandData : ScriptableObject
{
    public string commandId;
    public string displayName;
    public string description;

    [SerializeField]
    public List<CommandTagData>Tags=new List<CommandTagData>();
    
    public CommandCategory category;

    public EventSequence sequence;

    public int baseSuccessRate;
    public int requiredTrust;
    /// <summary>
    /// CanUse requires the target's hypnosis to be between min and max, both inclusive.
    /// </summary>
    public IntRange requiredHypnosis;
    public int requiredVoltage;
    public int maxAlert;
    /// <summary>
    /// Relative chance in CommandManager.DrawCommand; a weight of 0 is never drawn.
    /// </summary>
    public int weight;

    public List<CostumeType> requiredCostumes
        = new List<CostumeType>();
    public List<PoseType> requiredPoses
        = new List<PoseType>();
    public List<CameraPreset> requiredFocus
        = new List<CameraPreset>();
    // Minimum day required to unlock
    public int unlockDay;

    /* Preview Data */
    [Header("Preview")]
    public ParameterChange previewSuccess;
    public ParameterChange previewFailure;
    public MessageData previewExecuteMessage;
    public MessageData previewSuccessMessage;
    public MessageData previewFailureMessage;

    public Sprite previewIcon;
    public Color previewColor;

    /// <summary>
    /// executeEvent plays first, then successEvent or failureEvent by the judge result. A null
    /// result event goes straight to finishing the turn.
    /// </summary>
    public EventData executeEvent;
    public EventData successEvent;
    public EventData failureEvent;
}
