/*
 * Per-model lookup tables that translate string ids into this model's motion clips and expression
 * indices.
 */
using System.Collections.Generic;
using UnityEngine;

public class Live2DModelData : MonoBehaviour
{
    [SerializeField]
    private List<Live2DMotionEntry> motions = new List<Live2DMotionEntry>();

    [SerializeField]
    private List<Live2DExpressionEntry> expressions = new List<Live2DExpressionEntry>();

    public Live2DMotionEntry FindMotion(string id)
    {
        // Returns the first non-null entry whose id matches exactly, or null when none does.
        return motions.Find(x => x != null && x.id == id);
    }

    public Live2DExpressionEntry FindExpression(string id)
    {
        return expressions.Find(x => x != null && x.id == id);
    }
}
