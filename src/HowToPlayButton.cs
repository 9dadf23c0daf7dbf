/*
 * Button handler that opens the assigned how-to-play panel.
 */
using UnityEngine;

public class HowToPlayButton : MonoBehaviour
{
    [SerializeField]
    private HowToPlayPanel panel;

    public void OnClick()
    {
        panel.Show();
    }
}
