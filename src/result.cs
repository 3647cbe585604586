/*
 * Shows the result of a finished match and, for prize games, records it on the server in a chain.
 * net_GameHisUpdate reports the result, its callback data updates the coin balances, and data1
 * then updates the held coins only after a win. Start reads the bet, scores and balances from
 * shared static data before show_result decides win or lose. The balances in config.user_data
 * change only after the coin update succeeds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class result : MonoBehaviour
{
	[SerializeField]
	private Text PlayerName;
	[SerializeField]
	private Text PlayerScore;
	[SerializeField]
	private Text OpponentName;
	[SerializeField]
	private Text OpponentScore;
	[SerializeField]
	private Text WinText;
	[SerializeField]
	private Text WinAmount;
	[SerializeField]
	private Text pop_text;
	public GameObject pop;
	public GameObject Win;
	public GameObject Lose;
	private int SpecialCoin;
	private int BonusCoin;
	private int WinSpecialCoin;
	private int Status;
	private int BetValue;
	private int GameTime;
	private long BotScore;

	private database Database;

	private void Awake()
	{
		Database = FindObjectOfType<database>();
	}

	private void Start()
	{
		BetValue = GameplayData.GameCoin;
		GameTime = GameplayData.GameTime;
		PlayerName.text = config.user_data.user_name;
		PlayerScore.text = MapLoader.score.ToString();
		OpponentName.text = GameplayData.Player2Name;
		OpponentScore.text = MapLoader.OPscore.ToString();
		// The prize is the bet times 9/5 in integer math: a bet of 10 gives 18, and a bet of 7
		// gives 12 (63/5 truncated).
		WinAmount.text = (GameplayData.GameCoin * 9 / 5).ToString();
		// int.Parse throws if the stored balance is not a whole number.
		SpecialCoin = int.Parse(config.user_data.special_coin);
		BonusCoin = int.Parse(config.user_data.bonus_coin);
		BotScore = MapLoader.OPscore;
		Win.SetActive(false);
		Lose.SetActive(false);
		show_result();
	}

	public void show_result()
	{
		// A tie counts as a loss, because only a strictly higher score wins.
		if (MapLoader.score > BotScore)
		{
			WinText.text = "You Win:";
			Win.SetActive(true);
			// The displayed prize is parsed back and added to the current balance: 50 special
			// coins and a bet of 10 give 68.
			WinSpecialCoin = int.Parse(WinAmount.text) + SpecialCoin;
			Status = 1;
		}
		else
		{
			WinText.text = "You Lose:";
			Lose.SetActive(true);
			WinSpecialCoin = SpecialCoin;
			Status = 0;
		}

		database.scene = "result";
		// Any other game type shows the result without updating the server.
		if (GameplayData.GameType == "Prize")
		{
			StartCoroutine(Database.net_GameHisUpdate(config.GameHisUpdateURL, Status, WinAmount.text, PlayerScore.text, BotScore, BetValue, GameTime, data));
		}
	}

	public void pop_cross_btn()
	{
		pop.SetActive(false);
		SceneManager.LoadScene("main");
	}

	// When update result data verified
	public void data()
	{
		if (config.serverRespose.valid == "0")
		{
			pop.SetActive(true);
			pop_text.text = config.serverRespose.message;
		}
		else
		{
			// The bonus balance is sent unchanged, and only the special balance carries the
			// winnings.
			StartCoroutine(Database.net_CoinUpdate(config.CoinUpdate_Url, BonusCoin, WinSpecialCoin, data1));
		}
	}

	// When update coin data verified
	public void data1()
	{
		if (config.serverRespose.valid == "1")
		{
			config.user_data.special_coin = WinSpecialCoin.ToString();
			config.user_data.bonus_coin = BonusCoin.ToString();
			// The win check is repeated here because this callback runs later, after the server
			// replies.
			if (MapLoader.score > BotScore)
			{
				StartCoroutine(Database.net_HoldCoinUpdate(config.HOLD_COIN_UPDATE_URL, int.Parse(WinAmount.text), data2));
			}
		}
		else
		{
			pop.SetActive(true);
			pop_text.text = config.serverRespose.message;
		}
	}

	// When hold coin updated
	public void data2()
	{
	}

	public void back()
	{
		SceneManager.LoadScene("main");
	}
}
