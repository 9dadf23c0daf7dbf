/*
 * Lets the player trigger a stored Live2D motion. The button is enabled and the icon shows the
 * active sprite only while the stock has a motion. A click consumes one motion and plays it in
 * Force mode. Refresh runs on Awake, on enable and on every stock-change event; that event is
 * subscribed while enabled and removed on disable. The previousAvailable flag makes the icon punch
 * only when availability turns from false to true.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FinishMotionButton : MonoBehaviour
{
    [SerializeField]
    private Button button;

    [SerializeField]
    private Image icon;

    [SerializeField]
    private Sprite lockedSprite;

    [SerializeField]
    private Sprite activeSprite;

    [SerializeField]
    private Live2DMotionStock motionStock;

    [SerializeField]
    private Live2DController live2D;

    private bool previousAvailable;

    private void Awake()
    {
        // Awake runs before OnEnable, so Refresh runs twice on first activation. The second call
        // sees previousAvailable already set and does not punch again.
        Refresh();
    }

    private void OnEnable()
    {
        if (motionStock == null)
        {
            return;
        }

        motionStock.OnStockChanged +=
            Refresh;

        Refresh();
    }

    private void OnDisable()
    {
        if (motionStock == null)
        {
            return;
        }

        motionStock.OnStockChanged -=
            Refresh;
    }

    public void OnClick()
    {
        if ( motionStock == null)
        {
            return;
        }

        string motionName =
            motionStock.Consume();

        // A blank name from Consume means nothing is played.
        if ( string.IsNullOrWhiteSpace(motionName))
        {
            return;
        }

        live2D.PlayMotion( motionName,Live2DMotionPlayMode.Force);
    }

    private void Refresh()
    {
        bool available =
            motionStock != null
            && motionStock.HasMotion;

        if ( button != null)
        {
            button.interactable = available;
        }

        if ( icon != null)
        {
            icon.sprite =available
                ? activeSprite
                : lockedSprite;
        }

        // Killing the icon's tweens and resetting its scale to one first makes a new punch start
        // from normal size, not from a mid-punch scale.
        if (available
            && !previousAvailable
            && icon != null)
        {
            icon.transform
                .DOKill();

            icon.transform.localScale
                = Vector3.one;

            // The punch uses strength 0.2 per axis, 0.3s, vibrato 6 and elasticity 0.5.
            // SetUpdate(true) makes it ignore Time.timeScale, so it still plays at a time scale of
            // zero.
            icon.transform
                .DOPunchScale(
                    Vector3.one * 0.2f,
                    0.3f,
                    6,
                    0.5f
                )
                .SetUpdate(true);
        }

        previousAvailable = available;
    }

}
