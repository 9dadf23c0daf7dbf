/*
 * Serializable set of costume, pose and camera focus values, each paired with a flag saying
 * whether to change it.
 */
using UnityEngine;
[System.Serializable]
public class StateChange
{
    public bool changeCostume;
    public CostumeType costume;
    public bool changePose;
    public PoseType pose;
    public bool changeFocus;
    public CameraPreset focus;
}
