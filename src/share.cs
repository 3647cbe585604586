/*
 * Opens the Android share sheet with a referral message and ignores repeat taps until the app
 * regains focus. ShareText starts the coroutine only when none is running. OnApplicationFocus
 * records focus changes, which lets the coroutine tell when the user has come back from the
 * chooser.
 */
using System.Collections;
using UnityEngine;

public class share : MonoBehaviour
{
	private bool isFocus;
	/// <summary>
	/// Set when the coroutine starts and cleared only once focus is back, so a second tap during
	/// sharing does nothing.
	/// </summary>
	private bool isProcessing;

	private void Start()
	{
	}

	private void OnApplicationFocus(bool focus)
	{
		isFocus = focus;
	}

	public void ShareText()
	{
		if (!isProcessing)
		{
			StartCoroutine(ShareTextInAnroid());
		}
	}

	public IEnumerator ShareTextInAnroid()
	{
		string subject = "Download Now!!! Play CANDY CLUB and earn 100 - 5000 rupees daily";
		// The user's referral id is inserted twice, in the middle and at the end.
		string message = "Hi friends, I am playing  CANDY CLUB  game and earning daily from Rs.100 - Rs.5000.\n\nDownload the application so that you can also Earn CASH just by playing the game\n\n\nJoin CANDY CLUB by using my Referral Code - " + config.user_data.referral_id + "\n\n\n and Earn 5 Rupees per each Successful Referral,and also win fabulous gifts and Prizes by Referring more and more friends to CANDY CLUB.\n\n\nDownload CANDY CLUB APP - http://download.example/app\n\n\nDon't forget to enter my Referral code-" + config.user_data.referral_id;

		isProcessing = true;
		// In the editor no intent is built, but the coroutine still waits on isFocus before it
		// clears isProcessing.
		if (!Application.isEditor)
		{
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			// Builds a text/plain ACTION_SEND intent with subject and text extras, wraps it in a
			// chooser and starts it from Unity's current activity.
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			intentObject.Call<AndroidJavaObject>("setType", "text/plain");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message);
			AndroidJavaObject unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share your high score");
			unity.Call("startActivity", chooser);
		}
		// If focus never dropped, isFocus is already true and the wait ends almost at once.
		yield return new WaitUntil(() => isFocus);
		isProcessing = false;
	}
}
