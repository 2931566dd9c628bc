/*
 * Keeps the chosen level in a static field so it survives scene loads.
 */
using UnityEngine;

public class globe {
    private static int    levelNumber;
    public static int LevelNumber
    {
        get { return levelNumber; }
        set { levelNumber = value; }
    }
}
