using UnityEngine;

// The board cell script; map holds the board, read by Win.checkWin.
public class CellScript : MonoBehaviour
{
    public static int[,] map;
}
