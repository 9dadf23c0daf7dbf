/*
 * Exposes the serialized stage data through a static Instance, which the last StageManager to wake
 * overwrites.
 */
using UnityEngine;

public class StageManager : MonoBehaviour
{
    public static StageManager Instance{get;private set;}
    [SerializeField] private StageData stageData;

    public StageData Data => stageData;
    private void Awake()
    {
        Instance = this;
    }
}
