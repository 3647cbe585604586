/*
 * Polls each frame for the Escape key and quits the application when it is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Home : MonoBehaviour
{
    public GameObject HomeScreen, Help;
    void Update()
    {
       if(Input.GetKeyDown(KeyCode.Escape))
       {
           Application.Quit();
       }
    }
}
