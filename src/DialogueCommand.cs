/*
 * Shows a dialogue through the context's dialogue manager and hands it the finished callback, so
 * the event continues only when the manager invokes it.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Game/EventCommands/Dialog")]
public class DialogueCommand : EventCommand
{
    [SerializeField]
    public DialogueData dialogue;

    public DialoguePlayMode playMode = DialoguePlayMode.Normal;

    public override void Execute(EventContext context, Action finished)
    {
        context.dialogue.Show(dialogue, finished);
    }
}
