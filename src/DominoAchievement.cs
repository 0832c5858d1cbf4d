using UnityEngine;

public static class DominoAchievement
{
    /// <summary>
    /// Reports achievement n as complete.
    /// </summary>
    public static void ReportProgress(int n)
    {
        Social.ReportProgress("achievement_" + n, 100.0, (bool success) => { });
    }
}
