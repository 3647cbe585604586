/*
 * Runs a password reset by one-time code: Start draws a six-digit code into the static opt, and
 * send_otp builds an SMS request that carries it and asks the database helper to check the mobile
 * number. Each server reply comes back through a callback (data1, data3, data2) that picks the
 * next step or shows the popup message. done_btn compares the typed code locally and reveals the
 * new-password fields. chng_pass then sends the new password for the same mobile number, and
 * database.scene is set before every request.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class otp : MonoBehaviour
{
	/// <summary>
	/// Static and reassigned in every Start, so each time this scene loads a new code replaces the
	/// old one.
	/// </summary>
	public static int opt;

	/// <summary>
	/// Built in send_otp and read only in data1, so data1 depends on send_otp having run first.
	/// </summary>
	private string url;
	public GameObject done;
	public GameObject mobile_g;
	public GameObject pop;
	public GameObject invalid_otp;
	public GameObject otp_in;
	public GameObject new_p;
	public GameObject con;
	public GameObject confirm;
	public GameObject submit;
	public GameObject chng_btn;
	public Text pop_text;
	public InputField mobile;
	public InputField otp_input;
	public InputField new_password;
	public InputField confirm_password;

	private database Database;

	private void Awake()
	{
		Database = FindObjectOfType<database>();
	}

	private void Start()
	{
		using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
		{
			byte[] bytes = new byte[4];
			rng.GetBytes(bytes);
			// The remainder is 0 to 888887, so the code always has six digits, from 111111 to
			// 999998; a remainder of 5 gives 111116.
			opt = 111111 + (int)(BitConverter.ToUInt32(bytes, 0) % 888888u);
		}
	}

	public void send_otp()
	{
		if (mobile.text == "")
		{
			pop.SetActive(true);
			pop_text.text = "Enter Mobile Number";
		}
		else
		{
			// The mobile text is escaped so a '+' or '&' cannot split the query, and the code goes
			// in as its decimal text.
			url = "203.0.113.10/domestic/sendsms/bulksms.php?username=SMS_USERNAME&password=SMS_PASSWORD&type=TEXT&sender=SENDER_ID&mobile=" + Uri.EscapeDataString(mobile.text) + "&message=Candy+Club+One+Time+Password(OTP)+is-" + opt + "+Dont%27t+share+Your+to+anyone.";

			database.scene = "reset_password";
			// No SMS is sent yet: otp_chk1 checks the number, and data1 sends the SMS only if the
			// server accepts it.
			StartCoroutine(Database.otp_chk1(config.Otp_url1, mobile.text, data1));
		}
	}

	// When otp data verified
	public void data1()
	{
		// Only "0" counts as a rejection; any other value goes on to send the SMS.
		if (config.serverRespose.valid == "0")
		{
			pop.SetActive(true);
			pop_text.text = config.serverRespose.message;
		}
		else
		{
			database.scene = "reset_password";
			StartCoroutine(Database.sendOtp(url, data3));
		}
	}

	public void back()
	{
		SceneManager.LoadScene("login");
	}

	public void cross_pop()
	{
		pop.SetActive(false);
	}

	public void done_btn()
	{
		// This is a plain string match, so stray spaces in the input make a correct code fail.
		if (opt.ToString() == otp_input.text)
		{
			mobile_g.SetActive(false);
			otp_in.SetActive(false);
			new_p.SetActive(true);
			con.SetActive(true);
			done.SetActive(false);
			chng_btn.SetActive(true);
			invalid_otp.SetActive(false);
		}
		else
		{
			invalid_otp.SetActive(true);
		}
	}

	public void chng_pass()
	{
		if (new_password.text == "" || confirm_password.text == "")
		{
			pop.SetActive(true);
			pop_text.text = "Enter new Password";
		}
		else if (new_password.text == confirm_password.text)
		{
			database.scene = "reset_password";
			StartCoroutine(Database.otp_chk2(config.Otp_url2, mobile.text, new_password.text, data2));
		}
		else
		{
			pop.SetActive(true);
			pop_text.text = "Password not Match";
		}
	}

	// When reset password data verified
	public void data2()
	{
		if (config.serverRespose.valid == "0")
		{
			pop.SetActive(true);
			pop_text.text = config.serverRespose.message;
		}
		else
		{
			confirm.SetActive(true);
		}
	}

	// When send otp callback data verified
	public void data3()
	{
		otp_in.SetActive(true);
		submit.SetActive(false);
		done.SetActive(true);
	}

	public void close()
	{
		SceneManager.LoadScene("login");
	}
}
