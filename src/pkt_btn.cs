/*
 * Hub scene for coins. It shows the bonus and win balances and loads the withdraw,
 * purchase-history, coin-out and web scenes. Start sets back_status to true and requests coin
 * details. data stores the returned balances in config.user_data and the labels, or sets both to
 * "0" and shows the server message.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class pkt_btn : MonoBehaviour
{
    [SerializeField]
    private Text Coin;
    [SerializeField]
    private Text win_coin;
    [SerializeField]
    private Text pop_text;
    public GameObject pop;
    /// <summary>
    /// Shared across scenes. It is set true here and set false by coin_out and web. purchase_hist
    /// and withdraw_hist read it to decide where back leads.
    /// </summary>
    public static bool back_status;
    private database Database;
    void Awake()
    {
        
        Database = FindObjectOfType<database>();
    }
    void Start()
    {
        back_status = true;

        database.scene = "pkt";
        StartCoroutine(Database.net_CoinDetails(config.CoinDetails_Url, data));
    }
    public void withdraw()
    {
        SceneManager.LoadScene("withdraw_history");
    }
    public void purcahse()
    {
        SceneManager.LoadScene("purchase_history");
    }
    public void back()
    {
        SceneManager.LoadScene("main");
    }
    public void outcoin()
    {
        SceneManager.LoadScene("coin_out");
    }
    public void web()
    {
        SceneManager.LoadScene("web");
    }
    public void pop_cross()
    {
        pop.SetActive(false);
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
            // After a failed lookup both balances read "0", so coin_out's balance check treats the
            // player as having no coins.
            config.user_data.bonus_coin = "0";
            config.user_data.special_coin = "0";
            pop.SetActive(true);
            pop_text.text = config.coinDetails.message;


        }
    }
}
