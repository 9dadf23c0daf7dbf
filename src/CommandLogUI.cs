/*
 * Rebuilds a list of log items under root whenever the log manager reports a change. Refresh
 * destroys all items it created before, then instantiates one prefab per history entry and gives
 * it a texture and color chosen by whether that entry's judge succeeded. Start subscribes before
 * the first draw.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommandLogUI : MonoBehaviour
{
    [SerializeField]
    private Transform root;

    [SerializeField]
    private CommandLogItem prefab;

    [SerializeField]
    Texture2D SuccessTexture;

    [SerializeField]
    Texture2D FailTexture;

    [SerializeField]
    Color SuccessColor;

    [SerializeField]
    Color FailColor;

    private readonly List<CommandLogItem> items = new();

    void Start()
    {
        CommandLogManager.Instance.OnChanged += Refresh;

        Refresh();
    }

    void Refresh()
    {
        foreach (var item in items)
        {
            Destroy(item.gameObject);
        }

        items.Clear();

        // Items are created in the history's enumeration order, one per entry.
        foreach( var log in CommandLogManager.Instance.History)
        {
            var ui=Instantiate(prefab,root);
            Texture2D texture = log.judge.success ? 
            SuccessTexture 
            : FailTexture;
           

            Color color = log.judge.success ?
        SuccessColor
        : FailColor;

            ui.Setup(log, texture, color);

            items.Add(ui);
        }
    }
}
