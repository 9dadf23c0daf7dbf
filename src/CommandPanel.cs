/*
 * Drives the row of command buttons. Setup fills the buttons in order from the command list, hides
 * the extra ones and staggers their appear animation. Lock disables every button and hides the
 * content root while marking the selection, and Unlock restores them. The coroutine handle is
 * shared, so a new Setup restarts the stagger rather than running two at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CommandPanel : MonoBehaviour
{
    [SerializeField]
    private Transform contentRoot;
    [SerializeField]
    private CommandManager commandManager;
    [SerializeField]
    private CommandButton[] buttons;

    private Coroutine appearRoutine;
    /// <summary>
    /// Commands beyond the number of buttons are not shown, and an empty list hides every button.
    /// </summary>
    public void Setup(List<CommandData> commands)
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            if (i < commands.Count)
            {
                buttons[i].gameObject.SetActive(true);
                buttons[i].Initialize(commands[i]);
            }
            else
            {
                buttons[i].gameObject.SetActive(false);
            }
        }
        PlayAppearAnimation();
    }
    void PlayAppearAnimation()
    {
        // Stopping the running stagger first keeps a repeated Setup from animating the buttons
        // twice.
        if (appearRoutine != null)
        {
            StopCoroutine(appearRoutine);
        }
        appearRoutine = StartCoroutine(AppearRoutine());
    }
    IEnumerator AppearRoutine()
    {
        foreach (var button in buttons)
        {
            // Hidden buttons are skipped, so they add no delay, and with five active buttons the
            // last one starts 0.2 s after the first.
            if (!button.gameObject.activeSelf)
                continue;
            button.PlayAppear();
            yield return new WaitForSeconds(0.05f);
        }
        // The handle is cleared only after the final wait, so a Setup during that last 0.05 s
        // still stops this routine.
        appearRoutine = null;
    }
    public void Lock(CommandData selected)
    {
        contentRoot.gameObject.SetActive(false);
        // Every button loses interaction until Unlock, and only the one holding the selected
        // command is marked while the rest dim.
        foreach (var button in buttons)
        {
            button.SetInteractable(false);
            if (button.Command == selected)
            {
                button.Select();
            }
            else
            {
                button.Dim();
            }
        }
    }
    public void Unlock()
    {
        contentRoot.gameObject.SetActive(true);
        foreach (var button in buttons)
        {
            button.SetInteractable(true);
            button.Normal();
        }
    }
}
