/*
 * Plays looping car engine clips and one-shot tire and spin effects on a single AudioSource, doing
 * nothing while AudioButton.IS_SOUND_OFF is set. One engine clip loops at a time, and the
 * one-shots play over it on the same source.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class CarSoundManager : MonoBehaviour 
{
	public AudioClip carEngineLow;
	public AudioClip carEngineMedium;
	public AudioClip carEngineHigh;
	
	public AudioClip carTire1;
	public AudioClip carTire2;
	public AudioClip carTire3;
	public AudioClip carTire4;
	
	public AudioClip carSpin;
	
	/// <summary>
	/// Volumes are clamped to 0..1 when used, so 1.5 plays at 1 and -0.2 plays at 0.
	/// </summary>
	public float carEngineLowVolume = 0.5f;
	public float carEngineMediumVolume = 0.5f;
	public float carEngineHighVolume = 0.5f;
	
	public float carTire1Volume = 0.5f;
	public float carTire2Volume = 0.5f;
	public float carTire3Volume = 0.5f;
	public float carTire4Volume = 0.5f;
	
	public float carSpinVolume = 1f;

    private AudioSource a_audio;

	void Awake () 
	{
		//get
		a_audio = GetComponent<AudioSource>();
	}
	
	public void Pause() 
	{
		// Pause and Play check isPlaying first, so repeated calls neither restart nor double-pause
		// the source.
		if (a_audio.isPlaying) 
		{
			a_audio.Pause();
		}
	}
	
	public void Play() 
	{
		if (!a_audio.isPlaying) 
		{
			a_audio.Play();
		}
	}
	
	public void CarEngineLow () 
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			// Returning when this clip is already assigned keeps a running loop from restarting on
			// every call.
			if(a_audio.clip == carEngineLow)
			{
				return;
			}
			else
			{
				a_audio.volume = Mathf.Clamp01(carEngineLowVolume);
				a_audio.loop = true;
				a_audio.clip = carEngineLow;
				a_audio.Play();
			}
		}
	}
	
	public void CarEngineMedium () 
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			if(a_audio.clip == carEngineMedium)
			{
				return;
			}
			else
			{
				a_audio.volume = Mathf.Clamp01(carEngineMediumVolume);
				a_audio.loop = true;
				a_audio.clip = carEngineMedium;
				a_audio.Play();
			}
		}
	}
	
	public void CarEngineHigh () 
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			if(a_audio.clip == carEngineHigh)
			{
				return;
			}
			else
			{
				a_audio.volume = Mathf.Clamp01(carEngineHighVolume);
				a_audio.loop = true;
				a_audio.clip = carEngineHigh;
				a_audio.Play();
			}
		}
	}

    public void CarEngineStop()
    {
        if (!AudioButton.IS_SOUND_OFF)
        {
            // Clearing the clip makes the next CarEngine call see a different clip and start its
            // loop again; with no engine clip assigned nothing happens.
            if (a_audio.clip == carEngineLow
                || a_audio.clip == carEngineMedium
                || a_audio.clip == carEngineHigh)
            {
                a_audio.loop = false;
                a_audio.Stop();
                a_audio.clip = null;
            }
        }
    }
	
	public void CarTire1 () 
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			// PlayOneShot leaves the assigned engine clip in place, so the engine loop keeps
			// playing under the tire sound.
			a_audio.volume = Mathf.Clamp01(carTire1Volume);
			a_audio.PlayOneShot (carTire1);		
		}
	}
	
	public void CarTire2 () 
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(carTire2Volume);
			a_audio.PlayOneShot (carTire2);	
		}
	}
	
	public void CarTire3 () 
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(carTire3Volume);
			a_audio.PlayOneShot (carTire3);
		}
	}
	
	public void CarTire4 () 
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(carTire4Volume);
			a_audio.PlayOneShot (carTire4);
		}
	}
	
	public void CarSpin () 
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(carSpinVolume);
			a_audio.PlayOneShot (carSpin);			
		}
	}
}
