/*
 * Starts the app session by setting default sound, music and vibrate values, keeping the screen
 * awake and capping the frame rate. It then either logs in again with the phone and password saved
 * in PlayerPrefs or clears them and opens the login scene. The login reply comes back through
 * data, which either loads game data or shows the server message in the pop-up, whose close button
 * logs the player out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class init_games : MonoBehaviour
{

    [SerializeField]
    public GameObject pop_up;
    [SerializeField]
    public GameObject pop_msg;


    private gamedata gameDATA;
    private database Database;
    void Awake()
    {
        gameDATA = FindObjectOfType<gamedata>();
        Database = FindObjectOfType<database>();
    }
    void Start()
    {
        GameplayData.sound = "1";
        GameplayData.music = "1";
        GameplayData.vibrate = "1";
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 60;
        // The login scene writes this flag after a valid login.
        if (PlayerPrefs.GetInt("login",0) == 1)
        {
            database.scene = "first_page";
            StartCoroutine(Database.net_login(config.Login_Url, PlayerPrefs.GetString("phone"), PlayerPrefs.GetString("password"), data));
            
        }
        else
        {
            PlayerPrefs.DeleteAll();
            SceneManager.LoadScene("login");
        }

    }

    public void data()
    {
        if (config.user_data.valid == "1")
        {
            // Saves the server's copy of the credentials so the next launch logs in with them.
            PlayerPrefs.SetString("password", config.user_data.password);
            PlayerPrefs.SetString("phone", config.user_data.mobile);
            if (config.user_data.status == "0")
            {
                pop_up.SetActive(true);
                pop_msg.GetComponent<Text>().text = config.user_data.msg;
            }
            else
            {
                gameDATA.getdata();
            }
        }
        else
        {
            pop_up.SetActive(true);
            pop_msg.GetComponent<Text>().text = config.user_data.message;
        }

    }
    public void btn_pop_up_close()
    {
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("login");
    }
}
