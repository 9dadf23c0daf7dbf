/*
 * The target's costume, pose and camera choice; Live2DController reads and updates pose.
 */
using System;

[Serializable]
public class TargetState
{
    public CostumeType costume;
    public PoseType pose;
    public CameraPreset camera;
}
