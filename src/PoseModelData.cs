/*
 * Asset that pairs a pose with the model prefab Live2DController instantiates for it.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game/PoseModel")]
public class PoseModelData : ScriptableObject
{
    public PoseType pose;
    public GameObject prefab;
    public string ModelId;
}
