/*
 * Shared constants: level and scene numbers, life counts and the PlayerPrefs keys for the sound
 * flags, first-run marker and help state. gameStart and musicPosition have no initializer, so they
 * hold 0.
 */
using UnityEngine;

public class config{
    public static int gameLevelLXH = 1;
    public static int gameLevelTXH = 2;
    public static int gameLevelHELP = 4;   //游戏教程
    public static int gameScene = 1;//场景层数
    public static int gameLevelLoad = 3;//加载的界面
    public static int maxHp = 3;  //最大生命数
    public static int oneHp = 1;

    public static string playMusic = "playMusic";   //背景声音
    public static string playAudio = "playAudio";   //音频
    public static string gameStartType = "gameStartType";   //游戏开始的时候第一次开始
    public static string gameHelp = "gameHelp";
    public static int onHelpScene = 1;//1第一层，2教程
    public static int gameStart; //游戏入口
    public static int musicPosition;  //背景音乐开头位置

}
