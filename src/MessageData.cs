/*
 * Message asset holding an id, type, speaker, text and click-wait flag, where the onComplete
 * delegate is not serialized by Unity and exists only at run time.
 */
using System;
using UnityEngine;
[Serializable]
[CreateAssetMenu(menuName="Game/Message Data")]
public class MessageData:ScriptableObject
{
    public string messageId;
    public MessageType type;
    public SpeakerData speaker;
    [TextArea(3,5)]
    public string text;
    public Action onComplete;
    public bool waitForClick=true;
}
