/*
 * Maps a hypnosis value to one of five 20-point stages, and maps a stage back to its inclusive
 * value range.
 */
using UnityEngine;

public static class HypnosisStageUtility
{
    public static int GetStage(int hypnosis)
    {
        // Values below 0 fall into stage 1 and values above 100 into stage 5. For example, 45
        // gives stage 3, whose range is 40 to 59.
        if (hypnosis < 20) return 1;
        if (hypnosis < 40) return 2;
        if (hypnosis < 60) return 3;
        if (hypnosis < 80) return 4;
        return 5;
    }

    public static Vector2Int GetRange(int stage)
    {
        switch (stage)
        {
            case 1:
                return new Vector2Int(0, 19);
            case 2:
                return new Vector2Int(20, 39);
            case 3:
                return new Vector2Int(40, 59);
            case 4:
                return new Vector2Int(60, 79);
            case 5:
                return new Vector2Int(80, 100);
            default:
                return new Vector2Int(0, 100);
        }
    }
}
