/*
 * Holds match settings, player names and IDs, and sound options in static fields, so values
 * written in one scene stay readable after SceneManager loads another.
 */
using UnityEngine;

public class GameplayData : MonoBehaviour
{
    /// <summary>
    /// The mode buttons store 30, 60, 120, 240 or 300 here, paired with a GameType of "Prize" or
    /// "Free".
    /// </summary>
    public static int GameTime;
    public static string GameType;
    public static int GameCoin;
    public static int TotalGameCoin;
    public static bool CoinDeduct;
    public static bool Win;
    public static string WinName;

    public static string Player1Name;
    public static string Player2Name;
    public static string Player3Name;
    public static string Player4Name;

    public static string Player1UserID;
    public static string Player2UserID;
    public static string Player3UserID;
    public static string Player4UserID;

    public static string WinnerUserID;

    public static string sound;
    public static string music;
    public static string vibrate;
    public static bool SBOT;
}
