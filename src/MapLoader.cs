using UnityEngine;
using UnityEngine.SceneManagement;

// PlayScene's match script: counts the match's time down and shows the result when it has run out.
public class MapLoader : MonoBehaviour
{
    public static int Mode;
    public static int score;
    public static long OPscore;
    public static float TIMEPLAYER;

    bool time_over;

    void Update()
    {
        if (time_over)
        {
            return;
        }
        TIMEPLAYER -= Time.deltaTime;
        if (TIMEPLAYER <= 0)
        {
            time_over = true;
            SceneManager.LoadScene("result");
        }
    }
}
