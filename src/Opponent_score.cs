/*
 * Shows both players' names once at start, then rewrites the opponent's score text every frame
 * from MapLoader.OPscore.
 */
using UnityEngine;
using UnityEngine.UI;

public class Opponent_score : MonoBehaviour
{
    public Text OpponentScore, OpponentName, PlayerName;
    public void Start()
    {
        OpponentName.text = GameplayData.Player2Name + ":";
        PlayerName.text = config.user_data.user_name + ":";
    }
    // Update is called once per frame
    void Update()
    {
        // Concatenating with an empty string turns the integer score into text.
        OpponentScore.text = "" + MapLoader.OPscore;
    }
}
