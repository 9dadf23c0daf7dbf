/*
 * Exposes the scene's confirm dialog through a static Instance set in Awake. The last instance to
 * wake replaces any earlier one, and Show forwards the request unchanged.
 */
using UnityEngine;

public class ConfirmDialogManager
    : MonoBehaviour
{
    public static ConfirmDialogManager Instance { get; private set; }

    [SerializeField]
    private ConfirmDialog dialog;

    private void Awake()
    {
        Instance = this;
    }

    public void Show(ConfirmDialogRequest request)
    {
        dialog.Show(request);
    }
}
