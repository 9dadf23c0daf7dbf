/*
 * Inspector row that maps a motion id to its clip and loop flag.
 */
using System;
using UnityEngine;

[Serializable]
public class Live2DMotionEntry
{
    public string id;
    public AnimationClip clip;
    public bool loop;
}
