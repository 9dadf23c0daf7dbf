/*
 * Dialogue asset made of an id plus the ordered lines that the dialogue manager queues and shows
 * one by one.
 */
using UnityEngine;

[CreateAssetMenu(menuName="Dialogue/Dialogue")]
public class DialogueData: ScriptableObject
{
    public string dialogueId;

    public System.Collections.Generic.List<DialogueLine> lines=new System.Collections.Generic.List<DialogueLine>();
}
