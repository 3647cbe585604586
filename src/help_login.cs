/*
 * Sends a help message from the login side. Submit turns away an empty message; otherwise it
 * starts a help request with data as the callback. data shows the server's message in the popup
 * whether the reply is valid or not. Closing the popup returns to the main scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class help_login : MonoBehaviour
{
    public GameObject pop;
    public Text pop_text;
    [SerializeField]
    public InputField msg;
    private database Database;
    void Awake()
    {
        Database = FindObjectOfType<database>();
    }
    void Start()
    {
        pop.SetActive(false);
    }
    public void back()
    {
        SceneManager.LoadScene("main");
    }
    public void cross_pop()
    {
        pop.SetActive(false);
        SceneManager.LoadScene("main");
    }

    public void Submit()
    {
        // Only a completely empty field is turned away; text made only of spaces is sent.
        if(msg.text == "")
        {
            pop.SetActive(true);
            pop_text.text="Enter Your Message Here";
        }
        else
        {
            database.scene = "help_login";
        StartCoroutine(Database.help_login(config.Help_Url,msg.text, data));
        }
    }

    public void data()
    {
        if (config.serverRespose.valid == "1")
        {
            pop.SetActive(true);
            pop_text.text = config.serverRespose.message;
        }
        else
        {
            pop.SetActive(true);
            pop_text.text = config.serverRespose.message;
        }
    }
}
