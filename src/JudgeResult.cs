/// <summary>
/// Holds one judgment: the success flag, the rate used, and the roll.
/// </summary>
[System.Serializable]
public class JudgeResult
{
    public bool success;

    public int successRate;

    public int roll;
}
