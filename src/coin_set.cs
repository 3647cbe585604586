/*
 * Keeps the pre-game coin stake, shared through GameplayData.GameCoin and shown in the coin label.
 * Start sets the opening value from the game type, then plus and minus step it along the ladder
 * 20, 30, 50, 100, 150, 200, 500.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class coin_set : MonoBehaviour
{
    int coin_number = 20;
    public Text coin;
    public Button add;
    public Button minusb;

    void Start()
    {
        // Only the "Prize" type uses a stake; any other type forces GameCoin to 0 and disables
        // both step buttons.
        if (GameplayData.GameType == "Prize")
        {
            GameplayData.GameCoin = coin_number; coin.text = coin_number.ToString();
            add.enabled = true;
            minusb.enabled = true;
        }
        else
        {
            GameplayData.GameCoin = 0; coin.text = "0";
            add.enabled = false;
            minusb.enabled = false;
        }
    }

    public void plus()
    {
        // The checks run from the top rung down so one call moves one step; in ascending order 20
        // would cascade through every check to 500. At 500 nothing matches and the value stays.
        if (coin_number == 200)
        {
            coin_number = 500;
        }
        if (coin_number == 150)
        {
            coin_number = 200;
        }
        if (coin_number == 100)
        {
            coin_number = 150;
        }
        if (coin_number == 50)
        {
            coin_number = 100;
        }
        if (coin_number == 30)
        {
            coin_number = 50;
        }
        if (coin_number == 20)
        {
            coin_number = 30;
        }
        GameplayData.GameCoin = coin_number; coin.text = coin_number.ToString();
    }



    public void minus()
    {
        // Below 30 nothing changes and GameCoin is not rewritten; the checks run upward so 500
        // becomes 200 and stops there.
        if (coin_number > 20)
        {
            if (coin_number == 30)
            {
                coin_number = 20;
            }
            if (coin_number == 50)
            {
                coin_number = 30;
            }
            if (coin_number == 100)
            {
                coin_number = 50;
            }
            if (coin_number == 150)
            {
                coin_number = 100;
            }
            if (coin_number == 200)
            {
                coin_number = 150;
            }
            if (coin_number == 500)
            {
                coin_number = 200;
            }
            GameplayData.GameCoin = coin_number; coin.text = coin_number.ToString();
        }
    }
}
