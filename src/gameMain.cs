using UnityEngine;

/// <summary>
/// The game scene's main script: holds the field bounds and the running score and shot level,
/// which it takes from StageController as the scene starts.
/// </summary>
public class gameMain : MonoBehaviour
{
    public static float xlimit1 = -25;
    public static float xlimit2 = 25;
    public static float zlimit1 = -400;
    public static float zlimit2 = -500;
    public static int score;
    public static int myShotStyle = 1;
    public static bool stageClearTsw;

    void Start()
    {
        score = StageController.score;
        myShotStyle = StageController.myShotStyle;
    }
}
