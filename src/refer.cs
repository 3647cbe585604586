/*
 * Shows the user's referral ID in a text field and loads the main or referral-history scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class refer : MonoBehaviour
{
	public Text code;

	public void back()
	{
		SceneManager.LoadScene("main");
	}

	private void Start()
	{
		// Set once at start, so later ID changes won't show.
		code.text = config.user_data.referral_id;
	}

	public void reffer_his()
	{
		SceneManager.LoadScene("refer_history");
	}
}
