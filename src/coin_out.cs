/*
 * Withdraws win coins (config.user_data.special_coin) through one of two forms: out1 with a single
 * field, or out2 with four fields. Start shows the first form, fills labels from config and clears
 * pkt_btn.back_status. done1 and done2 check that the fields are filled, that the balance covers
 * the amount and that the form's minimum is met. They then start a withdraw request whose
 * callback, data, shows the server message and, on success, lowers the local balance. DatabaseCall
 * starts the same request once OTPSubmit finds a matching code.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class coin_out : MonoBehaviour
{
    public GameObject out1, out2, pop, coin_value1;
    public GameObject VerifyOtp;

    [SerializeField]
    public InputField out_1, out_2_1, out_2_2, out_2_3, out_2_4, coin;
    public Text t1, t21, t22, t23, t24, b1, b2;
    public Text WinCoin, pop_text;

    private database Database;
    /// <summary>
    /// Holds the code made by SendOTP. It is 0 until SendOTP runs, so before then OTPSubmit
    /// compares the input against "0".
    /// </summary>
    private int otp;
    public InputField enterOTP;

    void Awake()
    {
        Database = FindObjectOfType<database>();

    }
    void Start()
    {
        out1.SetActive(true);
        out2.SetActive(false);
        VerifyOtp.SetActive(false);
        pop.SetActive(false);
        coin_value1.SetActive(true);
        b1.text = config.wxbtn1;
        b2.text = config.wxbtn2;
        t1.text = config.wxb1t1;
        t21.text = config.wxb2t4;
        t22.text = config.wxb2t2;
        t23.text = config.wxb2t1;
        t24.text = config.wxb2t3;

        // Cleared so that withdraw_hist's back buttons lead to coin_out instead of pkt.
        pkt_btn.back_status = false;
        WinCoin.text = "Win Coin : " + config.user_data.special_coin;
    }

    public void coin_out1()
    {
        out1.SetActive(true);
        out2.SetActive(false);
        coin_value1.SetActive(true);
    }

    public void coin_out2()
    {
        out1.SetActive(false);
        out2.SetActive(true);
        coin_value1.SetActive(true);
    }
    public void back()
    {
        SceneManager.LoadScene("pkt");
    }
    public void coin_out_hist()
    {
        SceneManager.LoadScene("withdraw_history");
    }
    public void cross_pop()
    {
        pop.SetActive(false);
        SceneManager.LoadScene("pkt");
    }

    public void done1()
    {
        // This form requires only the amount and out_1; the out_2 fields are not checked.
        if (coin.text == "" || out_1.text == "")
        {
            pop.SetActive(true);
            pop_text.text = "Please Fill all Details";
        }
        else
        {

            // Amounts are whole coins. The balance is stored as a string, so both sides go through
            // int.Parse, which needs digit-only text.
            int coin_v = int.Parse(coin.text);
            if (int.Parse(config.user_data.special_coin) < coin_v)
            {

                pop.SetActive(true);
                pop_text.text = "You don't have Enough Coin";
                return;
            }
            else
            {
                // Example: with wxlimit1 "100" and a balance of 200, an amount of 50 stops here
                // and 150 goes on to the request.
                if (coin_v < int.Parse(config.wxlimit1))
                {

                    pop.SetActive(true);
                    pop_text.text = "Minimum Coin Out is " + config.wxlimit1;
                    return;
                }
            }
            database.scene = "coin_out";
            // The request always gets every field from both forms, whichever form was used.
            StartCoroutine(Database.net_Withdraw(config.Withdraw_Url, out_2_3.text, coin.text, out_2_1.text, out_2_4.text, out_2_2.text, out_1.text,data));
        }


    }

    public void done2()
    {
        // Form 2 requires the amount and all four out_2 fields; out_1 is not checked.
        if (coin.text == "" || out_2_1.text == "" || out_2_2.text == "" || out_2_3.text == "" || out_2_4.text == "")
        {
            pop.SetActive(true);
            pop_text.text = "Please Fill all Details";
        }
        else
        {

            int coin_v = int.Parse(coin.text);
            if (int.Parse(config.user_data.special_coin) < coin_v)
            {

                pop.SetActive(true);
                pop_text.text = "You don't have Enough Coin";
                return;
            }
            else
            {
                // Same checks as done1, but against wxlimit2.
                if (coin_v < int.Parse(config.wxlimit2))
                {

                    pop.SetActive(true);
                    pop_text.text = "Minimum Coin Out is " + config.wxlimit2;
                    return;
                }
            }
            database.scene = "coin_out";
            StartCoroutine(Database.net_Withdraw(config.Withdraw_Url, out_2_3.text, coin.text, out_2_1.text, out_2_4.text, out_2_2.text, out_1.text,data));
        }


    }

    public void data()
    {
        if (config.serverRespose.valid == "1")
        {
            pop.SetActive(true);
            pop_text.text = config.serverRespose.message;
            // Lowers the balance locally by the typed amount, e.g. "500" minus 120 gives "380", so
            // the label matches without a new balance request. coin.text must still hold the
            // submitted amount when the reply arrives.
            config.user_data.special_coin = (int.Parse(config.user_data.special_coin) - int.Parse(coin.text)).ToString();
            WinCoin.text = "Win Coin : " + config.user_data.special_coin;
        }
        else
        {
            pop.SetActive(true);
            pop_text.text = config.serverRespose.message;
        }
    }
    /// <summary>
    /// Starts the same withdraw request as done1 and done2, but without their field, balance and
    /// minimum checks.
    /// </summary>
    public void DatabaseCall()
    {
        database.scene = "coin_out";
        StartCoroutine(Database.net_Withdraw(config.Withdraw_Url, out_2_3.text, coin.text, out_2_1.text, out_2_4.text, out_2_2.text, out_1.text,data));
    }
    private void SendOTP()
    {
        using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
        {
            byte[] bytes = new byte[4];
            rng.GetBytes(bytes);
            // Four random bytes make a 32-bit value. Taking it modulo 88888 and adding 11111 keeps
            // the code between 11111 and 99998, so it always has five digits.
            otp = 11111 + (int)(System.BitConverter.ToUInt32(bytes, 0) % 88888u);
        }
        // The mobile number is escaped before it goes into the query string; the message text is
        // already encoded.
        string url = "sms.smsinsta.in/http-api.php?username=SMS_USERNAME&password=SMS_PASSWORD&senderid=SMSOTP&route=3&number=" + System.Uri.EscapeDataString(config.user_data.mobile) + "&message=Ludo+House+Withdrawal+One+Time+Password(OTP)+is-" + otp + "+Dont%27t+share+Your+to+anyone.";
        database.scene = "coin_out";
        // Once the send request finishes, data1 opens the code-entry panel.
        StartCoroutine(Database.sendOtp(url,data1 ));
    }

    public void data1()
    {
        VerifyOtp.SetActive(true);
    }
    public void OTPSubmit()
    {
        // The comparison is on text, so spaces or extra leading zeros in the typed code cause a
        // mismatch.
        if(enterOTP.text == otp.ToString())
        {
            DatabaseCall();
        }
        else
        {
            // A mismatch hides the code panel and shows an error, and the stored otp stays the
            // same.
            VerifyOtp.SetActive(false);
            pop.SetActive(true);
            pop_text.text ="Invalid OTP";
        }
    }
    public void OTPCross()
    {
        VerifyOtp.SetActive(false);
    }
    public void close()
    {
        SceneManager.LoadScene("main");
    }
}
