/*
 * Keeps the sound and music toggle buttons in line with the "1"/"0" flags in GameplayData and
 * copies those flags into sound's static booleans, which decide whether clips play. Start mirrors
 * the stored state. Each control method flips the string flag and the boolean, and swaps which
 * on/off object is visible.
 */
using UnityEngine;

public class setting_sound : MonoBehaviour
{
	public GameObject on_music;
	public GameObject off_music;
	public GameObject on_sound;
	public GameObject off_sound;

	private void Start()
	{
		// Any value other than "1", including empty or null, is treated as off.
		if (GameplayData.sound == "1")
		{
			sound.sound_b = true;
			on_sound.SetActive(true);
			off_sound.SetActive(false);
		}
		else
		{
			sound.sound_b = false;
			on_sound.SetActive(false);
			off_sound.SetActive(true);
		}
		if (GameplayData.music == "1")
		{
			sound.music_b = true;
			on_music.SetActive(true);
			off_music.SetActive(false);
		}
		else
		{
			sound.music_b = false;
			on_music.SetActive(false);
			off_music.SetActive(true);
		}
	}

	public void sound_control()
	{
		// The string is flipped as well as the boolean so that later scenes reading GameplayData
		// see the new setting.
		if (GameplayData.sound == "1")
		{
			sound.sound_b = false;
			GameplayData.sound = "0";
			on_sound.SetActive(false);
			off_sound.SetActive(true);
		}
		else
		{
			sound.sound_b = true;
			GameplayData.sound = "1";
			on_sound.SetActive(true);
			off_sound.SetActive(false);
		}
	}

	public void music_control()
	{
		if (GameplayData.music == "1")
		{
			sound.music_b = false;
			GameplayData.music = "0";
			on_music.SetActive(false);
			off_music.SetActive(true);
		}
		else
		{
			sound.music_b = true;
			GameplayData.music = "1";
			on_music.SetActive(true);
			off_music.SetActive(false);
		}
	}
}
