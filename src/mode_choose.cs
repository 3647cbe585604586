/*
 * Each match-mode button writes a duration and game type into GameplayData's static fields, then
 * loads the "bet select" scene, which can read them after the scene change; the share button only
 * loads "refer&earn".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class mode_choose : MonoBehaviour
{
    public void Btn30sec()
    {
        // Both fields are set before LoadScene so the next scene finds them filled in.
        GameplayData.GameTime = 30;
        GameplayData.GameType = "Prize";

        SceneManager.LoadScene("bet select");
    }
    public void Btn1min()
    {
        GameplayData.GameTime = 60;
        GameplayData.GameType = "Prize";

        SceneManager.LoadScene("bet select");
    }
    public void Btn2min()
    {
        GameplayData.GameTime = 120;
        GameplayData.GameType = "Prize";

        SceneManager.LoadScene("bet select");
    }
    public void Btn4min()
    {
        GameplayData.GameTime = 240;
        GameplayData.GameType = "Prize";

        SceneManager.LoadScene("bet select");
    }

    public void Btn5min()
    {
        GameplayData.GameTime = 300;
        GameplayData.GameType = "Prize";

        SceneManager.LoadScene("bet select");
    }
    /// <summary>
    /// Free mode uses the same 60 as the one-minute button, but with GameType "Free" instead of
    /// "Prize".
    /// </summary>
    public void BtnFree()
    {
        GameplayData.GameTime = 60;
        GameplayData.GameType = "Free";

        SceneManager.LoadScene("bet select");
    }

    public void BtnShare()
    {
        SceneManager.LoadScene("refer&earn");
    }
}
