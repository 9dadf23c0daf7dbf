/*
 * Inspector row giving the parameter an effect drives and its off and on values.
 */
using System;

[Serializable]
public class Live2DPersistentEffectSetting
{
    public Live2DPersistentEffectType type;
    public string parameterId;
    public float offValue;
    public float onValue = 1f;
}
