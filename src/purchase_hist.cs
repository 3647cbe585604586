/*
 * Lists coin purchases. Start sends the purchase-history address to the same history request used
 * for game history. data puts entry 0 of config.gameHisList into the template row and clones it
 * for each later entry, adding 185 to the content height per clone. Back and popup close lead to
 * pkt or web, depending on pkt_btn.back_status.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class purchase_hist : MonoBehaviour
{
    public GameObject prefabButton;
    public RectTransform mRect;


    [SerializeField]
    public GameObject pop_up;
    [SerializeField]
    public GameObject pop_msg;
    [SerializeField]
    public GameObject pop_cross_btn;
    private database Database;
    void Awake()
    {
        Database = FindObjectOfType<database>();
    }
    void Start()
    {
        pop_up.SetActive(false);
        database.scene = "purchase_history";
        // Same request method as game history with a different address; data then reads the reply
        // from config.hisData and config.gameHisList.
        StartCoroutine(Database.net_game_history(config.PurchaseHist_Url, data));
    }

    public void data()
    {
            if (config.hisData.valid == "1")
            {
                // A total of 0 hides the template and shows the no-transactions popup; the later
                // branches do not run.
                if (int.Parse(config.hisData.total) == 0)
                {
                    pop_up.SetActive(true);
                    pop_msg.GetComponent<Text>().text = "No Transaction History Available";
                    prefabButton.SetActive(false);
                }
                if (int.Parse(config.hisData.total) >= 1)
                {
                    // Rows here have three text children: the date, the amount taken from
                    // win_amount, and the status.
                    prefabButton.transform.GetChild(1).GetComponent<Text>().text = config.gameHisList[0].date;
                    prefabButton.transform.GetChild(2).GetComponent<Text>().text = config.gameHisList[0].win_amount;
                    prefabButton.transform.GetChild(3).GetComponent<Text>().text = config.gameHisList[0].status;
                }

                if (int.Parse(config.hisData.total) > 1)
                {
                    // Runs total - 1 times; for total 4 it makes three clones and adds 555 to the
                    // content height.
                    for (int i = 1; i <= int.Parse(config.hisData.total) - 1; i++)
                    {

                        mRect.sizeDelta = new Vector2(mRect.sizeDelta.x, mRect.sizeDelta.y + 185);

                        GameObject newButton = Instantiate(prefabButton);
                        // The clone is parented with its world position kept, and its local scale
                        // is then set back to 1.
                        newButton.transform.SetParent(mRect, true);
                        newButton.transform.localScale = new Vector3(1, 1, 1);

                        newButton.transform.GetChild(1).GetComponent<Text>().text = config.gameHisList[i].date;
                        newButton.transform.GetChild(2).GetComponent<Text>().text = config.gameHisList[i].win_amount;
                        newButton.transform.GetChild(3).GetComponent<Text>().text = config.gameHisList[i].status;

                    }
                }
            }
            else
            {
                prefabButton.SetActive(false);
                pop_up.SetActive(true);

                pop_msg.GetComponent<Text>().text = config.hisData.message;

            }
    }
    public void back()
    {
        // back_status is true after the pkt scene and false after the web scene, because each one
        // sets it in its Start.
        if (pkt_btn.back_status)
        {        
            SceneManager.LoadScene("pkt");
        }
        else
        {            
             SceneManager.LoadScene("web");
        }
    }
    public void btn_pop_up_close()
    {
        pop_up.SetActive(false);
        // Makes the same choice as back, after hiding the popup.
        if (pkt_btn.back_status)
        {        
            SceneManager.LoadScene("pkt");
        }
        else
        {
            
             SceneManager.LoadScene("web");
        }
    }
}
