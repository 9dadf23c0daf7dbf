/*
 * One dialogue step: the speaker and text to show, optional pose, expression, motion, audio,
 * camera and scene changes played with it, and whether it waits for a click.
 */
using UnityEngine;

[System.Serializable]
public class DialogueLine
{
    [Header("表示")]
    public SpeakerData speaker;

    [TextArea]
    public string text;

    [Header("演出")]
    public string motion;
    public string expression;

    public bool changePose;

    public PoseType pose;

    public AudioCue voice;
    public AudioCue se;
    public AudioCue bgm;
    public CameraPreset camera;
    public ScenePreset scene;
    public bool waitForClick=true;

}
