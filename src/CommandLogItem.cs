/*
 * Log list row showing a command's resolved name, a tinted icon, and the preview effect summary
 * matching whether the logged judge succeeded.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CommandLogItem : MonoBehaviour
{
    [SerializeField]
    private TMP_Text commandName;

    [SerializeField]
    private RawImage icon;
    
    [SerializeField]
    private TMP_Text Parameter;

    public void Setup(CommandLog log,Texture2D tex,Color color)
    {
        // Apply templates before display

        commandName.text = PersistentRoot.Instance.Recognition.Resolve(log.command.displayName);
        icon.color=color;
        icon.texture = tex;

        // Shows the command's preview effects, not values measured for that turn.
        if (log.judge.success)
        {
            Parameter.text = log.command.previewSuccess.ToSummary();
        }
        else
        {
            Parameter.text = log.command.previewFailure.ToSummary();
        }
    }
}
