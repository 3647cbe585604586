/*
 * On start, asks the server for the latest version number and shows the update popup when it is
 * higher than this build's. Application.version must be a plain integer, or int.Parse throws.
 */
using UnityEngine;
using UnityEngine.UI;

public class version_update : MonoBehaviour
{
	public Text msg;
	public GameObject pop;
	public static string url = config.base_url + "versiondata.php";

	private database Database;

	private int version;

	private void Awake()
	{
		Database = FindObjectOfType<database>();
	}

	private void Start()
	{
		pop.SetActive(false);
		version = int.Parse(Application.version);
		
		StartCoroutine(Database.Version_Update(config.Version_Url, data));
	}

	// When version update data verified
	public void data()
	{
		if (config.version.valid == "1")
		{
			// The two versions are compared as integers, so "12" counts as newer than "9".
			if (int.Parse(config.version.version_data) > version)
			{
				msg.text = "You are using an outdated version of Ludo House. Please install Latest version.";
				pop.SetActive(true);
			}
			else
			{
				pop.SetActive(false);
			}
		}
	}

	public void update()
	{
		Application.OpenURL("http://download.example");
	}
}
