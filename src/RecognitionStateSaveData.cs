/*
 * One key/state string pair stored in the carry-over save.
 */
using System;

[Serializable]
public class RecognitionStateSaveData
{
    public string key;
    public string state;
}
