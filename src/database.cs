/*
 * Runs every server call as a coroutine that callers start with StartCoroutine. Each call shows
 * the loading object, sends a form POST or a GET, and shows the pop-up on a network or HTTP error.
 * When the request succeeds, the reply is parsed into the matching config static field, and then
 * the caller's Dolast callback runs so it can read that field. The parse and the callback share
 * one try block, so an exception from either shows "Network Error". Closing the pop-up reloads
 * database.scene, which callers set before starting a request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class database : MonoBehaviour
{
    public GameObject loading,pop_up;
    public Text pop_msg;

    /// <summary>
    /// Shared by every coroutine, so it holds the body of whichever request finished last.
    /// </summary>
    string response;

    /// <summary>
    /// Name of the scene that btn_pop_up_close reloads; sign_up sets it to "sign_up" before
    /// registering.
    /// </summary>
    public static string scene;

    private void Start()
    {
        // The pop-up is hidden when the scene starts; only a failed request or a failed parse
        // shows it.
        pop_up.SetActive(false);
    }

    /// <summary>
    /// Example: the string [{"date":"x"}] becomes {"Items":[{"date":"x"}]}, which is the shape
    /// JsonHelper.FromJson reads.
    /// </summary>
    private string fixJson(string value)
    {
        value = "{\"Items\":" + value + "}";
        return value;
    }

    public void btn_pop_up_close()
    {
        pop_up.SetActive(false);
        // Dismissing an error reloads the whole scene, so any input on screen is reset.
        SceneManager.LoadScene(scene);
    }

    /// <summary>
    /// Posts the typed credentials and replaces config.user_data with the reply. The callback must
    /// check valid itself, because a rejected login still parses.
    /// </summary>
    public IEnumerator net_login(string url, string username, string password, System.Action Dolast)
    {
        loading.SetActive(true);

        WWWForm form = new WWWForm();
        form.AddField("user_id", username);
        form.AddField("password", password);

        using (UnityWebRequest www = UnityWebRequest.Post(url, form))
        {

            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                loading.SetActive(false);
                pop_up.SetActive(true);
                pop_msg.text = "Check Your Internet Connection";
            }
            else
            {
                response = www.downloadHandler.text;


                try
                {
                    // The reply may include token, mobile and the coin counts, which later
                    // requests read from here.
                    config.user_data = JsonUtility.FromJson<config.user>(response);

                    Dolast();

                    loading.SetActive(false);
                }
                catch (System.Exception)
                {
                    loading.SetActive(false);
                    pop_up.SetActive(true);
                    pop_msg.text = "Network Error";
                }
            }
        }
    }

    public IEnumerator net_CoinDetails(string url, System.Action Dolast)
    {
        loading.SetActive(true);

        WWWForm form = new WWWForm();
        // The mobile number from the login reply is sent under the key user_id, so this request
        // needs net_login to have finished.
        form.AddField("user_id", config.user_data.mobile);

        using (UnityWebRequest www = UnityWebRequest.Post(url, form))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                loading.SetActive(false);
                pop_up.SetActive(true);
                pop_msg.text = "Check Your Internet Connection";
            }
            else
            {
                response = www.downloadHandler.text;

                try
                {
                    config.coinDetails = JsonUtility.FromJson<config.CoinDetails>(response);

                    Dolast();

                    loading.SetActive(false);
                }
                catch (System.Exception)
                {
                    loading.SetActive(false);
                    pop_up.SetActive(true);
                    pop_msg.text = "Network Error";
                }
            }
        }
    }

    /*Params = user_id,BonusCoin*/
    public IEnumerator net_CoinUpdate(string url, int BonusCoin, int SpecialCoin, System.Action Dolast)
    {
        loading.SetActive(true);

        WWWForm form = new WWWForm();
        // Identifies the player by the user_id from the last login reply.
        form.AddField("user_id", config.user_data.user_id);
        form.AddField("BonusCoin", BonusCoin);
        form.AddField("SpecialCoin", SpecialCoin);

        using (UnityWebRequest www = UnityWebRequest.Post(url, form))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                loading.SetActive(false);
                pop_up.SetActive(true);
                pop_msg.text = "Check Your Internet Connection";
            }
            else
            {
                response = www.downloadHandler.text;

                try
                {
                    config.serverRespose = JsonUtility.FromJson<config.ServerRespose>(response);

                    Dolast();

                    loading.SetActive(false);
                }
                catch (System.Exception)
                {
                    loading.SetActive(false);
                    pop_up.SetActive(true);
                    pop_msg.text = "Network Error";
                }
            }
        }
    }

    /*Params=UserID, bet_coin*/
    public IEnumerator net_GameResultUpdate(string url, int bet_coin,System.Action Dolast)
    {
        loading.SetActive(true);

        WWWForm form = new WWWForm();
        form.AddField("UserID", config.user_data.user_id);
        form.AddField("bet_coin", bet_coin);

        using (UnityWebRequest www = UnityWebRequest.Post(url, form))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                loading.SetActive(false);
                pop_up.SetActive(true);
                pop_msg.text = "Check Your Internet Connection";
            }
            else
            {
                response = www.downloadHandler.text;
                // The raw body is logged at error level before parsing.
                Debug.LogError(response);

                try
                {
                    config.gameResultData = JsonUtility.FromJson<config.GameResultData>(response);

                    Dolast();

                    loading.SetActive(false);
                }
                catch (System.Exception)
                {
                    loading.SetActive(false);
                    pop_up.SetActive(true);
                    pop_msg.text = "Network Error";
                }
            }
        }
    }

    /// <summary>
    /// Writes into the same config.gameResultData as net_GameResultUpdate, so a callback reading it
    /// sees whichever of the two finished last.
    /// </summary>
    public IEnumerator net_HoldCoinUpdate(string url, int hold_coin, System.Action Dolast)
    {
        loading.SetActive(true);

        WWWForm form = new WWWForm();
        form.AddField("UserID", config.user_data.user_id);
        form.AddField("hold_coin", hold_coin);

        using (UnityWebRequest www = UnityWebRequest.Post(url, form))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                loading.SetActive(false);
                pop_up.SetActive(true);
                pop_msg.text = "Check Your Internet Connection";
            }
            else
            {
                response = www.downloadHandler.text;

                try
                {
                    config.gameResultData = JsonUtility.FromJson<config.GameResultData>(response);

                    Dolast();

                    loading.SetActive(false);
                }
                catch (System.Exception)
                {
                    loading.SetActive(false);
                    pop_up.SetActive(true);
                    pop_msg.text = "Network Error";
                }
            }
        }
    }

    /*Params=UserID, playerstatus, winner_prize, player1score, bet, gametime*/
    public IEnumerator net_GameHisUpdate(string url, int PlayerStatus, string Prize, string PlayerScore, long BotScore, int Bet, int GameTime, System.Action Dolast)
    {
        loading.SetActive(true);

        WWWForm form = new WWWForm();
        form.AddField("UserID", config.user_data.user_id);
        form.AddField("playerstatus", PlayerStatus.ToString());
        form.AddField("winner_prize", Prize);
        form.AddField("player1score", PlayerScore);
        form.AddField("player2score", BotScore.ToString());
        form.AddField("bet", Bet.ToString());
        form.AddField("gametime", GameTime.ToString());

        using (UnityWebRequest www = UnityWebRequest.Post(url, form))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                loading.SetActive(false);
                pop_up.SetActive(true);
                pop_msg.text = "Check Your Internet Connection";

            }
            else
            {
                response = www.downloadHandler.text;

                try
                {
                    // Here the loading object is hidden before parsing, so it is already off when
                    // Dolast runs. In the other coroutines the callback runs first.
                    loading.SetActive(false);

                    config.serverRespose = JsonUtility.FromJson<config.ServerRespose>(response);

                    Dolast();
                }
                catch (System.Exception)
                {
                    loading.SetActive(false);
                    pop_up.SetActive(true);
                    pop_msg.text = "Network Error";
                }
            }
        }
    }

    /// <summary>
    /// Sends the withdrawal details together with the coin amount, which is passed as a string and
    /// is not checked here.
    /// </summary>
    public IEnumerator net_Withdraw(string url, string wx_name, string coin, string wx_no, string wx_b_name, string wx_ic_code, string wx_tm_no, System.Action Dolast)
    {
        loading.SetActive(true);

        WWWForm form = new WWWForm();
        form.AddField("wx_name", wx_name);
        form.AddField("user_id", config.user_data.user_id);
        // previous_wx_value comes from the cached login reply, not from a fresh coin query. It is
        // only current if user_data was refreshed after the last change.
        form.AddField("previous_wx_value", config.user_data.special_coin);
        form.AddField("wx_value", coin);
        form.AddField("wx_no", wx_no);
        form.AddField("wx_b_name", wx_b_name);
        form.AddField("wx_ic_code", wx_ic_code);
        form.AddField("wx_tm_no", wx_tm_no);

        using (UnityWebRequest www = UnityWebRequest.Post(url, form))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                loading.SetActive(false);
                pop_up.SetActive(true);
                pop_msg.text = "Check Your Internet Connection";

            }
            else
            {
                response = www.downloadHandler.text;

                try
                {
                    config.serverRespose = JsonUtility.FromJson<config.ServerRespose>(response);

                    Dolast();

                    loading.SetActive(false);
                }
                catch (System.Exception)
                {
                    loading.SetActive(false);
                    pop_up.SetActive(true);
                    pop_msg.text = "Network Error";
                }
            }
        }
    }

    /// <summary>
    /// Sends a feedback message together with the phone number and email cached from the login
    /// reply.
    /// </summary>
    public IEnumerator help_login(string url,  string msg,System.Action Dolast)
    {
        loading.SetActive(true);

        WWWForm form = new WWWForm();
        form.AddField("phone", config.user_data.mobile);
        form.AddField("email", config.user_data.email);
        form.AddField("msg", msg);

        using (UnityWebRequest www = UnityWebRequest.Post(url, form))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                loading.SetActive(false);
                pop_up.SetActive(true);
                pop_msg.text = "Check Your Internet Connection";
            }
            else
            {
                response = www.downloadHandler.text;

                try
                {
                    config.serverRespose = JsonUtility.FromJson<config.ServerRespose>(response);

                    Dolast();

                    loading.SetActive(false);
                }
                catch (System.Exception)
                {
                    loading.SetActive(false);
                    pop_up.SetActive(true);
                    pop_msg.text = "Network Error";
                }
            }
        }
    }

    /*Params = phone */
    public IEnumerator otp_chk1(string url, string mobile, System.Action Dolast)
    {
        loading.SetActive(true);

        WWWForm form = new WWWForm();
        form.AddField("phone", mobile);

        using (UnityWebRequest www = UnityWebRequest.Post(url, form))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                loading.SetActive(false);
                pop_up.SetActive(true);
                pop_msg.text = "Check Your Internet Connection3";
            }
            else
            {
                response = www.downloadHandler.text;

                try
                {
                    config.serverRespose = JsonUtility.FromJson<config.ServerRespose>(response);

                    Dolast();

                    loading.SetActive(false);
                }
                catch (System.Exception)
                {
                    loading.SetActive(false);
                    pop_up.SetActive(true);
                    pop_msg.text = "Network Error";
                }
            }
        }
    }


    /// <summary>
    /// GET to an address the caller has already built in full. The body is never parsed, and the
    /// pop-up shows the request's own error text instead of a fixed message.
    /// </summary>
    public IEnumerator sendOtp(string url, System.Action Dolast)
    {
        loading.SetActive(true);

        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                loading.SetActive(false);
                pop_up.SetActive(true);
                pop_msg.text = www.error;
            }
            else
            {
                // No try/catch surrounds this callback, so an exception from it ends the coroutine
                // before the loading object is hidden.
                Dolast();

                loading.SetActive(false);
            }
        }
    }

    /*Params = phone,password */
    public IEnumerator otp_chk2(string url,string mobile, string new_password, System.Action Dolast)
    {
        loading.SetActive(true);

        WWWForm form = new WWWForm();
        form.AddField("phone", mobile);
        form.AddField("password", new_password);

        using (UnityWebRequest www = UnityWebRequest.Post(url, form))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                loading.SetActive(false);
                pop_up.SetActive(true);
                pop_msg.text = "Check Your Internet Connection2";
            }
            else
            {
                response = www.downloadHandler.text;

                try
                {
                    config.serverRespose = JsonUtility.FromJson<config.ServerRespose>(response);

                    Dolast();

                    loading.SetActive(false);
                }
                catch (System.Exception)
                {
                    loading.SetActive(false);
                    pop_up.SetActive(true);
                    pop_msg.text = "Network Error";
                }
            }
        }
    }

    /// <summary>
    /// Posts the registration fields as typed. The referral code is sent even when the field is
    /// empty.
    /// </summary>
    public IEnumerator sign_up(string url, string nametxt, string mobile, string password, string email,string refer_code, System.Action Dolast)
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("username", nametxt);
        form.AddField("phone", mobile);
        form.AddField("password", password);
        form.AddField("email", email);
        form.AddField("referral_code", refer_code);

        using (UnityWebRequest www = UnityWebRequest.Post(url, form))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                loading.SetActive(false);
                pop_up.SetActive(true);
                pop_msg.text = "Check Your Internet Connection";

            }
            else
            {
                response = www.downloadHandler.text;

                try
                {
                    config.serverRespose = JsonUtility.FromJson<config.ServerRespose>(response);

                    Dolast();

                    loading.SetActive(false);
                }
                catch (System.Exception)
                {
                    loading.SetActive(false);
                    pop_up.SetActive(true);
                    // When parsing fails, the raw body is logged so the reply can be seen.
                    Debug.Log(response);
                    pop_msg.text = "Network Error";
                }
            }
        }

    }

    /// <summary>
    /// GET with no form; the reply replaces config.Gamedata.
    /// </summary>
    public IEnumerator net_gamedata(string url, System.Action Dolast)
    {
        loading.SetActive(true);

        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                loading.SetActive(false);
                pop_up.SetActive(true);
                pop_msg.text = "Check Your Internet Connection";

            }
            else
            {
                response = www.downloadHandler.text;

                try
                {
                    config.Gamedata = JsonUtility.FromJson<config.gamedata>(response);

                    Dolast();

                    loading.SetActive(false);
                }
                catch (System.Exception)
                {
                    loading.SetActive(false);
                    pop_up.SetActive(true);
                    pop_msg.text = "Network Error";
                }
            }
        }
    }

    /*Params=user_id*/
    public IEnumerator net_game_history(string url, System.Action Dolast)
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("user_id", config.user_data.user_id);

        using (UnityWebRequest www = UnityWebRequest.Post(url, form))
        {

            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                loading.SetActive(false);
                pop_up.SetActive(true);
                pop_msg.text = "Check Your Internet Connection";

            }
            else
            {
                response = www.downloadHandler.text;

                try
                {
                    config.hisData = JsonUtility.FromJson<config.HisData>(response);

                    // When valid is not "1", gameHisList keeps its previous array and Dolast still
                    // runs, so the callback must check hisData.valid.
                    if (config.hisData.valid == "1")
                    {
                        // Example: AllData of
                        // [{"date":"d","bet":"10","win_amount":"0","status":"s"}] yields an array
                        // of one GameHisList.
                        config.gameHisList = JsonHelper.FromJson<config.GameHisList>(fixJson(config.hisData.AllData));
                    }

                    Dolast();

                    loading.SetActive(false);
                }
                catch (System.Exception)
                {
                    loading.SetActive(false);
                    pop_up.SetActive(true);
                    pop_msg.text = "Network Error";
                }
            }
        }
    }

    /*Params=user_id*/
    public IEnumerator net_refer_history(string url, System.Action Dolast)
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("user_id", config.user_data.user_id);

        using (UnityWebRequest www = UnityWebRequest.Post(url, form))
        {

            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                loading.SetActive(false);
                pop_up.SetActive(true);
                pop_msg.text = "Check Your Internet Connection";

            }
            else
            {
                response = www.downloadHandler.text;

                Debug.Log(response);


                try
                {
                    config.hisData = JsonUtility.FromJson<config.HisData>(response);

                    if (config.hisData.valid == "1")
                    {
                        config.referHisList = JsonHelper.FromJson<config.ReferHisList>(fixJson(config.hisData.AllData));
                    }

                    Dolast();

                    loading.SetActive(false);
                }
                catch (System.Exception)
                {
                    loading.SetActive(false);
                    pop_up.SetActive(true);
                    pop_msg.text = "Network Error";
                }
            }
        }
    }

    /*Params = username,email,phone*/
    public IEnumerator User(string url,string name,string email,string mobile, System.Action Dolast)
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("username", name);
        form.AddField("email", email);
        form.AddField("phone", mobile);
        form.AddField("userID", config.user_data.user_id);
        form.AddField("password", config.user_data.password);

        using (UnityWebRequest www = UnityWebRequest.Post(url, form))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                loading.SetActive(false);
                pop_up.SetActive(true);
                pop_msg.text = "Check Your Internet Connection";

            }
            else
            {
                response = www.downloadHandler.text;
                Debug.Log(response);

                try
                {
                    // Only the status reply is stored; config.user_data keeps the old name, email
                    // and phone until it is filled again.
                    config.serverRespose = JsonUtility.FromJson<config.ServerRespose>(response);

                    Dolast();

                    loading.SetActive(false);
                }
                catch (System.Exception)
                {
                    loading.SetActive(false);
                    pop_up.SetActive(true);
                    pop_msg.text = "Network Error";
                }
            }
        }
    }

    /// <summary>
    /// GET whose reply replaces config.version; the callback compares version_data.
    /// </summary>
    public IEnumerator Version_Update(string url, System.Action Dolast)
    {
        loading.SetActive(true);
        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                loading.SetActive(false);
                pop_up.SetActive(true);
                pop_msg.text = "Check Your Internet Connection";
                Debug.Log(www.error);

            }
            else
            {
                response = www.downloadHandler.text;
                Debug.Log(response);

                try
                {
                    config.version = JsonUtility.FromJson<config.Version>(response);

                    Dolast();

                    loading.SetActive(false);
                }
                catch (System.Exception)
                {
                    loading.SetActive(false);
                    pop_up.SetActive(true);
                    pop_msg.text = "Network Error";
                }
            }
        }
    }

}
