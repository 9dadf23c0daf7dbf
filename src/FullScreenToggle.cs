/*
 * Keeps a UI toggle in step with the fullscreen setting. On enable, it shows the stored value and
 * subscribes both to the toggle and to the manager's change event, and on disable it unsubscribes.
 * User clicks go through SetFullscreen, and changes made elsewhere refresh the toggle without
 * re-firing its event.
 */
using UnityEngine;
using UnityEngine.UI;

public class FullScreenToggle : MonoBehaviour
{

    [SerializeField]
    private Toggle toggle;

    ConfigManager Config =>
        ConfigManager.Instance;

    void OnEnable()
    {
        // If the manager is missing on enable, nothing is subscribed, and the toggle keeps
        // whatever it showed.
        if (Config == null)
        {
            return;
        }

        toggle.SetIsOnWithoutNotify(
            Config.Data.fullscreen);

        toggle.onValueChanged
            .AddListener(OnValueChanged);

        Config.OnChanged += Refresh;
    }

    void OnDisable()
    {
        toggle.onValueChanged
            .RemoveListener(OnValueChanged);

        if (Config != null)
        {
            Config.OnChanged -= Refresh;
        }
    }

    void OnValueChanged(bool value)
    {
        Config.SetFullscreen(value);

        Debug.Log(

            $"fullscreen={ConfigManager.Instance.Data.fullscreen}, " +
            $"mode={Screen.fullScreenMode}, " +
            $"screen={Screen.width}x{Screen.height}");

    }

    void Refresh()
    {
        if (Config == null)
        {
            return;
        }

        // Setting the value without notify keeps a refresh from calling SetFullscreen again and
        // looping through OnChanged.
        toggle.SetIsOnWithoutNotify(
            Config.Data.fullscreen);
    }

}
