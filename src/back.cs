/*
 * Returns to the "main" scene whenever BtnBack is invoked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class back : MonoBehaviour
{
    public void BtnBack()
    {
        SceneManager.LoadScene("main");
    }
}
