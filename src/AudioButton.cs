/*
 * Keeps the global sound and music mute flags, restores them from player preferences, shows the
 * matching on or off icon and pauses or resumes the shared sound and music players. Awake loads
 * the saved flag, Start applies it to icons and players, and ClickAudio flips it and saves it
 * again.
 */
using UnityEngine;

public class AudioButton : MonoBehaviour
{
	public static bool IS_MUSIC_OFF;
	public static bool IS_SOUND_OFF = false;
	
	public GameObject on;
	public GameObject off;
	
	void Awake()
	{
		// Both flags come from one saved value, so sound and music are restored together.
		if(PlayerPrefs.HasKey("CALTENO_SPEEDWAY_ANAUDIO_OFF"))
		{
			IS_SOUND_OFF = IS_MUSIC_OFF = PlayerPrefs.GetString("CALTENO_SPEEDWAY_ANAUDIO_OFF").ToLower() == "true";
		}
		else
		{
			// With nothing saved, audio starts on; the hidden icon is parked 1000 units up as well
			// as deactivated.
			on.active = true;
			on.transform.localPosition = new Vector3(0, 0, 0);
		    
			off.transform.localPosition = new Vector3(0, 1000, 0);
			off.active = false;
		}
	}

	void Start()
	{
        if (IS_SOUND_OFF)
        {
            on.transform.localPosition = new Vector3(0, 1000, 0);
            on.active = false;

            off.active = true;
            off.transform.localPosition = new Vector3(0, 0, 0);
        }
        else
        {
            on.active = true;
            on.transform.localPosition = new Vector3(0, 0, 0);

            off.transform.localPosition = new Vector3(0, 1000, 0);
            off.active = false;
        }
		
		if(IS_SOUND_OFF)
			AudioManager.Sound.Pause ();
		else
			AudioManager.Sound.Play ();
		
		if(IS_SOUND_OFF)
			AudioManager.Music.Pause();
		else
			AudioManager.Music.Play();
	}

    /// <summary>
    /// Raises the click audio event.
    /// </summary>
	public void ClickAudio()
	{
		IS_SOUND_OFF = !IS_SOUND_OFF;
		
		IS_MUSIC_OFF = !IS_MUSIC_OFF;
		
		if(IS_SOUND_OFF)
		{
			on.transform.localPosition = new Vector3(0, 1000, 0);
			on.active = false;
			
			off.active = true;
			off.transform.localPosition = new Vector3(0, 0, 0);
		}
		else
		{
			on.active = true;
			on.transform.localPosition = new Vector3(0, 0, 0);
			
			off.transform.localPosition = new Vector3(0, 1000, 0);
			off.active = false;
		}
		
		if(IS_SOUND_OFF)
			AudioManager.Sound.Pause ();
		else
		{
			// The click sound plays only when audio is turned back on, since turning it off pauses
			// the sound player instead.
			AudioManager.Sound.Click ();
			AudioManager.Sound.Play ();
		}
		
		if(IS_SOUND_OFF)
			AudioManager.Music.Pause();
		else
			AudioManager.Music.Play();

        //save
        PlayerPrefs.SetString("CALTENO_SPEEDWAY_ANAUDIO_OFF",
            IS_SOUND_OFF.ToString());
        PlayerPrefs.Save();
	}
}
