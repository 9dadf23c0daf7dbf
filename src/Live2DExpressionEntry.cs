/*
 * Inspector row that maps an expression id to its expression controller index.
 */
using System;

[Serializable]
public class Live2DExpressionEntry
{
    public string id;
    public int index;
}
