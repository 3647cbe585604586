/*
 * Plays the game's sound effects and vibration, gated by three static flags that Start loads from
 * GameplayData's "1"/"0" strings. Each b-method plays its one clip through the shared AudioSource,
 * and only when sound_b is true. PlayOneShot lets clips overlap instead of cutting each other off.
 * PlayerTurn also vibrates, which Call_Vibrate does only when vibrate_b is set.
 */
using System.Collections;
using UnityEngine;

public class sound : MonoBehaviour
{
	/// <summary>
	/// Static, so setting_sound can change these at runtime and every instance sees the change.
	/// </summary>
	public static bool sound_b;
	public static bool music_b;
	public static bool vibrate_b;
	public AudioClip clik;
	public AudioClip move;
	public AudioClip cut;
	public AudioClip six;
	public AudioClip home;
	public AudioClip win;
	public AudioClip lose;
	public AudioClip rool;
	public AudioClip pop_up;
	public AudioClip cancel;
	public AudioClip tiktik;
	public AudioSource AudioSource;

	private void Start()
	{
		if (GameplayData.sound == "1")
		{
			sound_b = true;
		}
		else
		{
			sound_b = false;
		}
		if (GameplayData.music == "1")
		{
			music_b = true;
		}
		else
		{
			music_b = false;
		}
		if (GameplayData.vibrate == "1")
		{
			vibrate_b = true;
		}
		else
		{
			vibrate_b = false;
		}
	}

	public void bclik()
	{
		if (sound_b)
		{
			AudioSource.PlayOneShot(clik);
		}
	}

	public void bmove()
	{
		if (sound_b)
		{
			AudioSource.PlayOneShot(move);
		}
	}

	public void bcut()
	{
		if (sound_b)
		{
			AudioSource.PlayOneShot(cut);
		}
	}

	public void bsix()
	{
		if (sound_b)
		{
			AudioSource.PlayOneShot(six);
		}
	}

	public void bhome()
	{
		if (sound_b)
		{
			AudioSource.PlayOneShot(home);
		}
	}

	public void bwin()
	{
		if (sound_b)
		{
			AudioSource.PlayOneShot(win);
		}
	}

	public void blose()
	{
		if (sound_b)
		{
			AudioSource.PlayOneShot(lose);
		}
	}

	public void brool()
	{
		if (sound_b)
		{
			AudioSource.PlayOneShot(rool);
		}
	}

	public void bpop_up()
	{
		if (sound_b)
		{
			AudioSource.PlayOneShot(pop_up);
		}
	}

	public void bcancel()
	{
		if (sound_b)
		{
			AudioSource.PlayOneShot(cancel);
		}
	}

	/// <summary>
	/// This reuses the click clip, and the vibration depends only on vibrate_b, not on sound_b.
	/// </summary>
	public void PlayerTurn()
	{
		if (sound_b)
		{
			AudioSource.PlayOneShot(clik);
		}
		Call_Vibrate();
	}

	public void TimeLast()
	{
		if (sound_b)
		{
			Debug.Log("wo4rk");
			AudioSource.PlayOneShot(tiktik);
		}
	}

	public void Call_Vibrate()
	{
		if (vibrate_b)
		{
			StartCoroutine(vibrate());
		}
	}

	/// <summary>
	/// The device vibrates once; the 0.2 second wait only delays the end of the coroutine.
	/// </summary>
	public IEnumerator vibrate()
	{
		Handheld.Vibrate();
		yield return new WaitForSeconds(0.2f);
	}
}
