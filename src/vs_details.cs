using UnityEngine;
using UnityEngine.UI;

// The VS popup: shows the player's and the opponent's names.
public class vs_details : MonoBehaviour
{
    public static bool time_stop;
    public Text PlayerName, OpponentName;

    public void set()
    {
        PlayerName.text = config.user_data.user_name;
        OpponentName.text = GameplayData.Player2Name;
    }
}
