/*
 * On start, shows day 1 and turn 0 in the UI and puts the Live2D model into the standing pose,
 * without reading its serialized references.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    [SerializeField]
    private CommandPanel commandPanel;

    [SerializeField]
    private CommandManager commandManager;

    void Start()
    {
        UIManager.Instance.UpdateDay(1);
        UIManager.Instance.UpdateTurn(0);
        Live2DController.Instance.ChangePose(PoseType.Standing);
    }
}
