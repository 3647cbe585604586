/*
 * Fetches remote game settings through the scene's database component and, when the response is
 * marked valid, copies them into static config fields. It then shows an update popup or loads the
 * main scene. Otherwise the response message is shown in a popup. Awake must run before getdata so
 * that Database is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class gamedata : MonoBehaviour
{
    public GameObject pop;
    public GameObject versionpop;
    public Text pop_text;

    private database Database;

    void Awake () {
        // FindObjectOfType returns null when no database exists, and getdata would then throw.
        Database = FindObjectOfType<database>();
    }
    public void getdata()
    {
        // Hands data to the coroutine as its callback, so the checks below read config.Gamedata.
        StartCoroutine(Database.net_gamedata(config.Gamedata_Url, data));
    }

    public void data()
    {
        // Only the exact string "1" counts as valid, and any other value shows the message popup.
        if (config.Gamedata.valid == "1") {
            config.wxbtn1 = config.Gamedata.wxbtn1;
            config.wxbtn2 = config.Gamedata.wxbtn2;

            config.wxb1t1 = config.Gamedata.wxb1t1;
            config.wxb2t1 = config.Gamedata.wxb2t1;
            config.wxb2t2 = config.Gamedata.wxb2t2;
            config.wxb2t3 = config.Gamedata.wxb2t3;
            config.wxb2t4 = config.Gamedata.wxb2t4;

            config.wxlimit1 = config.Gamedata.wxlimit1;
            config.wxlimit2 = config.Gamedata.wxlimit2;
            
            config.gxlimit = config.Gamedata.gxlimit;
            config.gxbtn = config.Gamedata.gxbtn;
            
            config.gxst = config.Gamedata.gxst;
            
            config.popst = config.Gamedata.popst;
            config.poptxt = config.Gamedata.poptxt;
            config.popbtnst = config.Gamedata.popbtnst;
            config.popbtntxt = config.Gamedata.popbtntxt;
            config.popbtnlink = config.Gamedata.popbtnlink;
            
            config.botvalue = config.Gamedata.botvalue;
            config.botstatus = config.Gamedata.botstatus;

            // Both versions must parse as plain integers, and "1.2" throws a FormatException.
            // Remote "12" against local "11" shows versionpop and keeps the current scene.
            if (int.Parse(config.Gamedata.version) > int.Parse(Application.version)) {
                versionpop.SetActive(true);
            } else {
                SceneManager.LoadScene("main");
            }
        } else {
            pop.SetActive(true);
            pop_text.text = config.Gamedata.message;
        }        
    }

    public void BtnDownload()
    {
        Application.OpenURL("http://downloads.example/download");
    }

    public void crosspop()
    {
        SceneManager.LoadScene("first_page");
    }

}
