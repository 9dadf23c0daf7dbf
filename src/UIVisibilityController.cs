/*
 * Toggles the gameplay UI: hiding makes its CanvasGroup invisible and non-interactive and
 * activates a separate restore root, and showing reverses both. Awake starts in the shown state.
 */
using UnityEngine;

public class UIVisibilityController : MonoBehaviour
{
    public bool IsVisible { get; private set; } = true;

    [SerializeField]
    private CanvasGroup gameplayUI;

    [SerializeField]
    private GameObject restoreUIRoot;

    private void Awake()
    {
        ShowUI();
    }

    public void HideUI()
    {
        IsVisible = false;
        gameplayUI.alpha = 0f;
        gameplayUI.interactable = false;
        // Without this, the invisible UI would still catch clicks.
        gameplayUI.blocksRaycasts = false;

        restoreUIRoot.SetActive(true);
    }

    public void ShowUI()
    {
        IsVisible = true;
        gameplayUI.alpha = 1f;
        gameplayUI.interactable = true;
        gameplayUI.blocksRaycasts = true;

        restoreUIRoot.SetActive(false);
    }
}
