/*
 * One saved effect state, stored in the carry-over save's list.
 */
using System;

[Serializable]
public class PersistentEffectSaveData
{
    public Live2DPersistentEffectType type;
    public bool enabled;
}
