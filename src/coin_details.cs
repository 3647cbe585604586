/*
 * Shows the player's name and the two coin balances. Start fills in the name, then starts a
 * coin-details request through the scene's database object, with data as the callback. data reads
 * the reply from config.coinDetails. It either copies both balances into config.user_data and the
 * labels, or sets both to "0" and shows the server message in a popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class coin_details : MonoBehaviour
{
    [SerializeField]
    private Text Coin;
    [SerializeField]
    private Text win_coin;
    [SerializeField]
    private Text UserName;
    [SerializeField]
    private Text pop_text;
    public GameObject pop;

    private database Database;

    void Awake()
    {
        // Looked up in Awake so that it is already set when Start begins the request.
        Database = FindObjectOfType<database>();
    }
    void Start()
    {
        UserName.text = config.user_data.user_name;

        database.scene = "main";
        StartCoroutine(Database.net_CoinDetails(config.CoinDetails_Url, data));
    }
    public void data()
    {
        if (config.coinDetails.valid == "1")
        {
            config.user_data.bonus_coin = config.coinDetails.bonus_coin;
            config.user_data.special_coin = config.coinDetails.special_coin;
            Coin.text = config.user_data.bonus_coin;
            win_coin.text = config.user_data.special_coin;
        }
        else
        {
            config.user_data.bonus_coin = "0";
            config.user_data.special_coin = "0";
            pop.SetActive(true);
            pop_text.text = config.coinDetails.message;
        }
    }
    public void profile()
    {
        SceneManager.LoadScene("user");
    }
    public void pkt()
    {
        SceneManager.LoadScene("pkt");
    }
    public void PopCross()
    {
        pop.SetActive(false);
    }
}
