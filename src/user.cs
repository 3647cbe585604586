/*
 * The profile screen: Start fills read-only fields from config.user_data, and edit unlocks name
 * and email while mobile stays locked. save sends all three values to the server through
 * Database.User. The data callback copies them back into config.user_data only on a "1" reply, and
 * the popup shows the server's message or a fallback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class user : MonoBehaviour
{
	public Text id;
	public Text code;
	[SerializeField]
	private InputField UserName;
	[SerializeField]
	private InputField email;
	[SerializeField]
	private InputField mobile;
	public GameObject pop;
	public Text pop_text;

	private database Database;

	private void Awake()
	{
		Database = FindObjectOfType<database>();
	}

	private void Start()
	{
		pop.SetActive(false);
		UserName.readOnly = true;
		email.readOnly = true;
		mobile.readOnly = true;
		UserName.text = config.user_data.user_name;
		email.text = config.user_data.email;
		mobile.text = config.user_data.mobile;
		id.text = config.user_data.user_id;
		code.text = config.user_data.referral_id;
	}

	public void cross_pop()
	{
		pop.SetActive(false);
		// Closing the popup reloads this scene, so Start reads config.user_data again and the
		// fields become read-only again.
		SceneManager.LoadScene("user");
	}

	public void back()
	{
		SceneManager.LoadScene("main");
	}

	public void game_history()
	{
		SceneManager.LoadScene("game_hist");
	}

	public void edit()
	{
		UserName.readOnly = false;
		email.readOnly = false;
	}

	public void save()
	{
		// Mobile cannot be edited here, but it is still checked because the value loaded from
		// user_data may be empty.
		if (UserName.text == "" || email.text == "" || mobile.text == "")
		{
			pop.SetActive(true);
			pop_text.text = "All Fields are Required";
		}
		else
		{
			database.scene = "user";
			StartCoroutine(Database.User(config.User_Url, UserName.text, email.text, mobile.text, data));
		}
	}

	// When user data updated data verified
	public void data()
	{
		// There are three outcomes: "1" means saved, "0" means rejected with the server's reason,
		// and any other value gets the generic failure text.
		if (config.serverRespose.valid == "1")
		{
			config.user_data.user_name = UserName.text;
			config.user_data.email = email.text;
			config.user_data.mobile = mobile.text;
			pop.SetActive(true);
			pop_text.text = config.serverRespose.message;
			Debug.Log("error1");
		}
		else if (config.serverRespose.valid == "0")
		{
			pop.SetActive(true);
			pop_text.text = config.serverRespose.message;
			Debug.Log("error2");
		}
		else
		{
			pop.SetActive(true);
			pop_text.text = "Failed: Try again later";
		}
	}
}
