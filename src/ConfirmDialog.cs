/*
 * Shows a yes/no panel filled from a ConfirmDialogRequest and runs the matching callback when a
 * button is pressed. Awake wires both buttons and starts hidden. Show replaces any pending
 * callbacks, and every close path clears them, so each Show fires at most one callback.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ConfirmDialog : MonoBehaviour
{
    [Header("UI")]
    [SerializeField]
    private GameObject root;

    [SerializeField]
    private TMP_Text titleText;

    [SerializeField]
    private TMP_Text messageText;

    [SerializeField]
    private TMP_Text yesText;

    [SerializeField]
    private TMP_Text noText;

    [SerializeField]
    private Button yesButton;

    [SerializeField]
    private Button noButton;

    /// <summary>
    /// Callbacks of the request being shown; null while the panel is hidden.
    /// </summary>
    private Action onYes;
    private Action onNo;

    public bool IsOpen
    {
        get { return root != null && root.activeSelf; }
    }

    private void Awake()
    {
        yesButton.onClick.AddListener(OnYes);
        noButton.onClick.AddListener(OnNo);

        HideImmediate();
    }

    public void Show(ConfirmDialogRequest request)
    {
        if (request == null){
            return;
        }

        onYes = request.onYes;
        onNo = request.onNo;

        titleText.text = request.title;
        messageText.text = request.message;
        yesText.text = request.yesLabel;
        noText.text = request.noLabel;

        root.SetActive(true);
        Debug.Log("setactive");
    }

    public void Hide()
    {
        root.SetActive(false);

        onYes = null;
        onNo = null;
    }

    private void HideImmediate()
    {
        if (root != null)
        {
            root.SetActive(false);
        }

        onYes = null;
        onNo = null;
    }

    private void OnYes()
    {
        // The callback is taken before Hide clears it and runs after the panel closes, so a
        // callback that calls Show again opens the new dialog instead of having it hidden.
        Action action = onYes;
        Hide();
        action?.Invoke();
    }

    private void OnNo()
    {
        Action action = onNo;
        Hide();
        action?.Invoke();
    }
}
