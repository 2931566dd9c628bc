using UnityEngine;

/// <summary>
/// Holds the chosen level across scene loads, as static fields survive loading.
/// </summary>
public class globe {
    private static int    levelSumber;
    public static int LeveLSumber
    {
        get { return levelSumber; }
        set { levelSumber = value; }
    }
}
