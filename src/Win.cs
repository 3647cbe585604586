/*
 * Sets a shared static win flag, cleared on Awake, when checkWin's y matches the first occupied
 * index in column x.
 */
using UnityEngine;

public class Win : MonoBehaviour
{
    public static bool win;
    void Awake()
    {
        win = false;
    }


    public void checkWin(int x, int y)
    {   
        if (y == min(x)){
            win = true;
        }
    }

    /// <summary>
    /// Scans indexes 0 to 8 and returns the first with a positive map value, or 0 when none is
    /// found.
    /// </summary>
    int min(int x){
        int i = 0;
        for (int j = 0; j < 9; j++)
        {
            if(CellScript.map[x,j] > 0){
                i = j;
                break;
            }
        }
        return i;
    }
}
