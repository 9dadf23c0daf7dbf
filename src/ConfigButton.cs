/*
 * Click handler that opens the settings screen through the persistent root's config manager.
 */
using UnityEngine;

public class ConfigButton : MonoBehaviour
{
    public void Click()
    {
        PersistentRoot.Instance.ConfigManager.OpenUI();    
    }
}
