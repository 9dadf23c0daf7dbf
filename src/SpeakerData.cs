/*
 * Speaker asset, whose display name the dialogue panel shows only when showName is set, which it
 * is by default.
 */
using UnityEngine;

[CreateAssetMenu(menuName="Message/Speaker")]
public class SpeakerData:ScriptableObject
{
    public string speakerId;
    public string displayName;
    public Color nameColor;
    public Sprite icon;
    public bool showName=true;
}
