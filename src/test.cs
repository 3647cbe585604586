/*
 * Runs the pre-match screen. Free games start the versus panel at once. Prize games first check
 * that the player can pay the entry coins, then charge them through two chained server calls.
 * BtnPlay works out the new balances into the static remain_* fields and sends them with
 * Database.net_CoinUpdate, passing data. On a valid reply, data requests net_GameResultUpdate with
 * data1. Only data1 writes the balances back into config.user_data. VSpop then picks an opponent
 * name, shows the versus prefab for ten seconds and loads PlayScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class test : MonoBehaviour
{
    public static string Mode;
    public GameObject pop, VsPreFab;
    public Text popText;
    /// <summary>
    /// These are static so the balances computed in BtnPlay are still there when data1 runs after
    /// both server replies.
    /// </summary>
    public static int remain_bonus_coin, remain_special_coin;

    private database Database;
    private vs_details Vs_Details;
    void Awake()
    {
        Database = FindObjectOfType<database>();
        Vs_Details = FindObjectOfType<vs_details>();
    }

    void Start()
    {
        VsPreFab.SetActive(false);
        Mode = "classic";

        // int.Parse throws a FormatException if the stored coin strings are not whole numbers.
        remain_special_coin = int.Parse(config.user_data.special_coin);
        remain_bonus_coin = int.Parse(config.user_data.bonus_coin);
    }

    public void BtnPlay()
    {
        if(GameplayData.GameType == "Prize") {
            // The entry fee may be split across both balances, so only their sum has to cover
            // GameCoin.
            if(int.Parse(config.user_data.special_coin) + int.Parse(config.user_data.bonus_coin) >= GameplayData.GameCoin) {
                
                // deduct from the coins the server has confirmed, so a second tap before its reply doesn't deduct twice
                remain_special_coin = int.Parse(config.user_data.special_coin);
                remain_bonus_coin = int.Parse(config.user_data.bonus_coin);
                if(int.Parse(config.user_data.bonus_coin) > 0) {
                    if(remain_bonus_coin >= GameplayData.GameCoin) {
                        remain_bonus_coin -= GameplayData.GameCoin;
                    }
                    else {
                        // Bonus coins are used up first and special coins pay the rest. For
                        // example, with special 5, bonus 3 and a fee of 6, special becomes 5+3-6=2
                        // and bonus becomes 0.
                        remain_special_coin = remain_special_coin + remain_bonus_coin - GameplayData.GameCoin;
                        remain_bonus_coin = 0;
                    }
                    // if coin deducted from bonus coin

                }
                else {
                    // if coin deduct from special coin
                    remain_special_coin -= GameplayData.GameCoin;
                }
                StartCoroutine(Database.net_CoinUpdate(config.CoinUpdate_Url, remain_bonus_coin, remain_special_coin, data));

            }
            else {
                pop.SetActive(true);
                popText.text = "You Dont have enough coin";
            }
        }
        else {
            MapLoader.Mode = 0;
            MapLoader.score = 0;
            MapLoader.TIMEPLAYER = GameplayData.GameTime;
            // Random.Range with ints excludes the upper bound, so this picks from 1 to 10. SBOT is
            // true for 8, 9 or 10, which is a 3 in 10 chance.
            if(Random.Range(1, 11) > 7) {
                GameplayData.SBOT = true;
            }
            else {
                GameplayData.SBOT = false;
            }
            StartCoroutine(VSpop());
        }
    }

    public void data() {
        if(config.serverRespose.valid == "1") {
            StartCoroutine(Database.net_GameResultUpdate(config.GAME_DATA_URL, GameplayData.GameCoin, data1));
        }
        else {
            pop.SetActive(true);
            popText.text = config.serverRespose.message;
        }
    }

    public void data1() {

        // Both branches store the charged balances and start VSpop. They differ only in SBOT,
        // which is set true when the game-result reply is not valid.
        if(config.gameResultData.valid == "1") {
            config.user_data.special_coin = remain_special_coin.ToString();
        config.user_data.bonus_coin = remain_bonus_coin.ToString();
            MapLoader.Mode = 0;
        MapLoader.score = 0;
        MapLoader.TIMEPLAYER = GameplayData.GameTime;

        GameplayData.SBOT = false;

        StartCoroutine(VSpop());
        }
        else {
            config.user_data.special_coin = remain_special_coin.ToString();
            config.user_data.bonus_coin = remain_bonus_coin.ToString();
            MapLoader.Mode = 0;
            MapLoader.score = 0;
            MapLoader.TIMEPLAYER = GameplayData.GameTime;

            GameplayData.SBOT = true;

            StartCoroutine(VSpop());
        }
    }

     
    IEnumerator VSpop()
    {
        // This gives an index from 0 to 299, so nam_listt needs at least 300 entries.
        int rndmInt = Random.Range(0, 300);
        GameplayData.Player2Name = name_list.nam_listt[rndmInt];
        vs_details.time_stop = false;
        MapLoader.OPscore = 0;
        VsPreFab.SetActive(true);
        Vs_Details.set();

        // The versus panel stays on screen for ten seconds before the play scene replaces it.
        yield return new WaitForSeconds(10.0f);
        SceneManager.LoadScene("PlayScene");
    }
    public void BtnPopCross()
    {
        SceneManager.LoadScene("main");

    }
    public void back()
    {
        SceneManager.LoadScene("main");
    }
}
