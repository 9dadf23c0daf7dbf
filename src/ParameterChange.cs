/*
 * Signed deltas for the four target parameters, with a check for no change and a short text
 * summary.
 */
using System;
using System.Text;
using UnityEngine;

[Serializable]
public class ParameterChange
{
    public int trust;
    public int hypnosis;
    public int voltage;
    public int alert;

    public bool IsEmpty
    {
        get
        {
            return
                trust == 0 &&
                hypnosis == 0 &&
                voltage == 0 &&
                alert == 0;
        }
    }

    public string ToSummary()
    {
        StringBuilder sb = new StringBuilder();

        Append(sb, "信頼", trust);
        Append(sb, "催眠", hypnosis);
        Append(sb, "高揚", voltage);
        Append(sb, "警戒", alert);

        return sb.ToString();
    }

    private void Append(StringBuilder sb, string label, int value)
    {
        if (value == 0) {
            return;
        }

        // For example, trust 5 and alert -3 produce "信頼 ▲ 5警戒 ▼ 3", and an all-zero change gives
        // an empty string.
        string arrow = value > 0 ? "▲ " : "▼ ";

        sb.Append($"{label} {arrow}{Mathf.Abs(value)}");
    }
}
