/*
 * Holds static fields that keep their values across scene loads, such as roopNo, which the boss
 * and bullet scripts use to raise their speeds.
 */
using UnityEngine;

public class StageController : MonoBehaviour //ステージコントローラー
{
    public static int stageNo = 1;
    public static int myShotStyle = 1;
    public static int roopNo = 0;
    public static int score = 0;
    public static int hitLimitM = 10;
    public static int sensitivity = 20;
    public static int soundSwitch = 1;
    public static int openineSwitch = 1;
    public static bool muteki = false;
    
    
}
