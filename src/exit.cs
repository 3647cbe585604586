/*
 * Hides a quit prompt at start and shows it on the second Escape press; yes quits the application,
 * while no hides the prompt and restarts the count.
 */
using UnityEngine;

public class exit : MonoBehaviour
{
    int num = 0;

    public GameObject exit_pop;

    private void Start()
    {
        exit_pop.SetActive(false);
    }
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Only no() resets this count to zero.
            num = num + 1;
            if (num == 2)
            {
                exit_pop.SetActive(true);
            }
        }
    }

    public void yes()
    {
        Application.Quit();
    }
    public void no()
    {
        exit_pop.SetActive(false);
        num = 0;
    }
}
