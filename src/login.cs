/*
 * Drives the login screen: it wipes all saved preferences on start, checks that both fields are
 * filled, and sends them to the login coroutine with Data as the callback. Data stores the login
 * flag and credentials that init_games reads on later launches, then either loads game data or
 * shows a message in the pop-up.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class login : MonoBehaviour
{
    [SerializeField]
    private InputField username;
    [SerializeField]
    private InputField password;
    [SerializeField]
    public GameObject pop_up;
    [SerializeField]
    public GameObject pop_msg;
    [SerializeField]
    public GameObject pop_cross_btn;

    private database Database;
    private gamedata gameDATA;
    void Awake()
    {
        Database = FindObjectOfType<database>();
        gameDATA = FindObjectOfType<gamedata>();
    }

    void Start()
    {

        // Clearing here also resets the login flag, so leaving this scene without a valid login
        // sends the next launch back here.
        PlayerPrefs.DeleteAll();

        pop_up.SetActive(false);
    }
    public void login_btn()
    {
        if (username.text == "" || password.text == "")
        {
            pop_up.SetActive(true);
            pop_msg.GetComponent<Text>().text = "Enter User ID And Password";
        }
        else
        {
            database.scene = "login";
            StartCoroutine(Database.net_login(config.Login_Url, username.text, password.text, Data));
        }
    }

    public void Data()
    {
        if (config.user_data.valid == "1")
        {
            // The flag is set before the status check, so a valid account with status "0" is still
            // remembered as logged in.
            PlayerPrefs.SetInt("login", 1);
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
            pop_msg.GetComponent<Text>().text = "Invalid UserName or Password";
        }

    }
    public void btn_pop_up_close()
    {
        pop_up.SetActive(false);
    }
    public void sign_up()
    {
        SceneManager.LoadScene("sign_up");
    }

    public void reset()
    {
        SceneManager.LoadScene("reset_password");
    }
}
