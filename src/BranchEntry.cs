/*
 * Serializable row pairing an id and its conditions with the event data chosen when all of them
 * hold.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class BranchEntry
{
    public string id;

    public int priority;

    public List<ConditionBase> conditions;

    public EventData eventData;
}
