/*
 * Defines the JSON shape written by CarryOverManager; hasCarryOver is set true on save, so a
 * default instance reads as no carry-over.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class CarryOverSaveData
{
    public bool hasCarryOver;

    public List<RecognitionStateSaveData> recognitionStates = new List<RecognitionStateSaveData>();

    public List<PersistentEffectSaveData> persistentEffects = new List<PersistentEffectSaveData>();
}
