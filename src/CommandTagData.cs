/*
 * An asset describing one command tag: its id, display text, color, icon and a priority number.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game/Command Tag")]
public class CommandTagData : ScriptableObject
{
    /// <summary>
    /// JudgeCalculator matches this id against fixed strings to grant tag bonuses.
    /// </summary>
    public string tagId;

    public string displayName;

    public string description;

    public Color color;

    public Sprite icon;

    public int priority;
}
