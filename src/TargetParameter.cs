/*
 * The target's four values, which are clamped to 0–100 after each ParameterManager.Apply.
 */
using System;

[Serializable]
public class TargetParameter
{
    public int Trust;
    public int Hypnosis;
    public int Voltage;
    public int Alert;
}
