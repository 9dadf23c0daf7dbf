/*
 * A ScriptableObject asset that holds a list of event data assets.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Game/EventDatabase")]
public class EventDatabase : ScriptableObject
{
    public List<EventData> events;
}
