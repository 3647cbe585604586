/*
 * Buy-coin scene. Start sets pkt_btn.back_status to false so that purchase history returns here,
 * and shows the minimum buy amount. done checks the typed amount against config.gxlimit. If it is
 * high enough, done builds the request address in the static url and calls done on the web view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class web : MonoBehaviour
{
    public static string url;
    public InputField coin;
    private UniWebView webview;
    public GameObject close,pop;
    public Text pop_text,hint;
    void Start()
    {
        pop.SetActive(false);
        webview = FindObjectOfType<UniWebView>();
        close.SetActive(false);
        pkt_btn.back_status = false;
        hint.text = "Minimum Buy Coin Amount is " + config.gxlimit;
    }
    public void back1()
    {
        SceneManager.LoadScene("pkt");
    }

    public void cross_pop()
    {
        pop.SetActive(false);
    }
    public void done()
    {
        // Both the amount and the limit are parsed as whole numbers; empty or non-digit coin text
        // makes int.Parse throw.
        if(int.Parse(coin.text)< int.Parse(config.gxlimit))
        {
            pop.SetActive(true);
            pop_text.text = "Minimum Buy Coin Amount is " + config.gxlimit;
        }
        else
        {

            close.SetActive(true);

            // user_id joins the local time in yyyy-MM-dd-HH-mm-ss form, the escaped mobile number
            // and the bonus balance, separated by '|'. cc carries the typed amount.
            url = config.base_url + "request_coin.php?user_id=" + System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + "|" + System.Uri.EscapeDataString(config.user_data.mobile) + "|" + config.user_data.bonus_coin + "&cc=" + coin.text + "&name=" + config.user_data.user_name + "&mobile=" + System.Uri.EscapeDataString(config.user_data.mobile);
            // url is assigned before this call.
            webview.done();
        }
    }
    public void buy_coin_hist()
    {
        SceneManager.LoadScene("purchase_history");
    }
}
