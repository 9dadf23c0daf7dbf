/*
 * A ScriptableObject asset that only holds a list of pose model data entries.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(menuName="Game/CharacterModelDatabase")]
public class CharacterModelDatabase : ScriptableObject
{
    public List<PoseModelData> poseModels;
}
