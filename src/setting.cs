/*
 * Button handlers for the settings popup: show and hide toggle it, and the others open a web page
 * or load another scene. log_out wipes every PlayerPrefs key before it returns to the first page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class setting : MonoBehaviour
{
	public GameObject setting_pop;

	public void show()
	{
		setting_pop.SetActive(true);
	}

	public void hide()
	{
		setting_pop.SetActive(false);
	}

	public void privacy()
	{
		Application.OpenURL("https://www.google.com/");
	}

	public void help()
	{
		SceneManager.LoadScene("help");
	}

	public void log_out()
	{
		PlayerPrefs.DeleteAll();
		SceneManager.LoadScene("first_page");
	}

	public void contact()
	{
		SceneManager.LoadScene("help_login");
	}

	public void refer()
	{
		SceneManager.LoadScene("refer&earn");
	}
}
