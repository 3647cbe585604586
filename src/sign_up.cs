/*
 * Registration screen. registeradd checks that the required fields are filled and that the two
 * passwords match, then starts database.sign_up with data as the callback. data shows the server's
 * message and records success, so closing the pop-up afterwards goes to the login scene instead of
 * just hiding the pop-up.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class sign_up : MonoBehaviour
{
    /*Method=POST
    Params=username,email,phone,password*/

    [SerializeField] private InputField nametxt, mobile, password, confirm_password, email, refer_code;
    public GameObject pop;
    public Text pop_text;

    bool sign_up_complete;

   

    database Database;

    private void Awake()
    {
        // A database component must be present in this scene, or the StartCoroutine call in
        // registeradd fails on a null reference.
        Database = FindObjectOfType<database>();
    }

    // Start is called before the first frame update
    void Start()
    {
        pop.SetActive(false);
        sign_up_complete = false;
    }

    public void back()
    {
        SceneManager.LoadScene("first_page");
    }

    public void cross_pop()
    {
        // After a successful registration the pop-up's close button leaves for the login scene.
        if (sign_up_complete)
        {
            SceneManager.LoadScene("login");
            return;
        }

        pop.SetActive(false);
    }


    public void registeradd()
    {

        // refer_code is not part of this check, so it may be left empty.
        if (nametxt.text == "" || mobile.text == "" || password.text == "" || confirm_password.text == "" || email.text == "")
        {
            pop.SetActive(true);
            pop_text.text = "All Fields are Required";
        }
        else
        {
            if (password.text == confirm_password.text)
            {
                // Set so that closing a network error pop-up reloads this screen.
                database.scene = "sign_up";
                StartCoroutine(Database.sign_up(config.Signup_Url, nametxt.text, mobile.text, password.text, email.text,refer_code.text, data));
            }
            else
            {
                pop.SetActive(true);
                pop_text.text = "Password not Match";
            }
        }
    }

    public void pop_btn_login()
    {
        SceneManager.LoadScene("login");
    }

    public void data()
    {
            // Only "0" counts as failure; any other value, including a missing one, is treated as
            // success.
            if(config.serverRespose.valid == "0")
           {
              pop.SetActive(true);
              pop_text.text = config.serverRespose.message;
           }
            else
            {
                sign_up_complete = true;
                pop.SetActive(true);
                pop_text.text = config.serverRespose.message;
            }
    }
}
