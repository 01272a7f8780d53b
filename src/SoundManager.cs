/*
 * Plays one-shot game sound effects through the single AudioSource on this object. Each effect has
 * an inspector clip and a volume field. Its method does nothing while AudioButton.IS_SOUND_OFF is
 * set; otherwise it sets the source volume to the clamped level and fires the clip with
 * PlayOneShot. Pause and Play control the source's own playback separately from the one-shots.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour 
{
#region Sound Asset Clip
	// GAMEPLAY
	public AudioClip gameUnlockMusic;
	/// <summary>
	/// Each clip is paired with the volume field of the same stem in the next region and is played
	/// only by the method named after it.
	/// </summary>
	public AudioClip achievement;
	public AudioClip buttonClick;
	
	/// <summary>
	/// Numbered clips such as CarHitBarrel1 and CarHitBarrel2 are separate sounds with separate
	/// methods. Nothing here chooses between them, so the caller picks the variant.
	/// </summary>
	public AudioClip carHitBarrel1;
	public AudioClip carHitBarrel2;
	public AudioClip carHitBomb;
	public AudioClip carHitBrick1;
	public AudioClip carHitBrick2;
	public AudioClip carHitCargo;
	public AudioClip carHitCrate1;
	public AudioClip carHitCrate2;
	public AudioClip carHitCrate3;
	public AudioClip carHitLogs;
	public AudioClip carHitSpike;
	public AudioClip carHitWall;
	public AudioClip collectBoost;
	public AudioClip collectCoin;
	public AudioClip collectFuel;
	public AudioClip collectWrench;
	public AudioClip impactWrench;
	public AudioClip lapComplete;
	public AudioClip modeSelect;
	public AudioClip modeUnlocked;
	public AudioClip resultImproved;
	public AudioClip startlights_321;
	public AudioClip startlights_go;
	#endregion
	
#region Sound Volume
	// GAMPLAY
	public float gameUnlockVolume = 1.0f;
	/// <summary>
	/// Defaults are full volume. Values are clamped to 0..1 only when played, so an inspector value
	/// of 1.5 plays at 1 and -0.2 plays at 0.
	/// </summary>
	public float achievementVolume = 1.0f;
	public float buttonVolume = 1.0f;
	public float carHitBarrel1Volume = 1.0f;
	public float carHitBarrel2Volume = 1.0f;
	public float carHitBombVolume = 1.0f;
	public float carHitBrick1Volume = 1.0f;
	public float carHitBrick2Volume = 1.0f;
	public float carHitCargoVolume = 1.0f;
	public float carHitCrate1Volume = 1.0f;
	public float carHitCrate2Volume = 1.0f;
	public float carHitCrate3Volume = 1.0f;
	public float carHitLogsVolume = 1.0f;
	public float carHitSpikeVolume = 1.0f;
	public float carHitWallVolume = 1.0f;
	public float collectBoostVolume = 1.0f;
	public float collectCoinVolume = 1.0f;
	public float collectFuelVolume = 1.0f;
	public float collectWrenchVolume = 1.0f;
	public float impactWrenchVolume = 1.0f;
	public float lapCompleteVolume = 1.0f;
	public float modeSelectVolume = 1.0f;
	public float modeUnlockedVolume = 1.0f;
	public float resultImprovedVolume = 1.0f;
	public float startlights_321Volume = 1.0f;
	public float startlights_goVolume = 1.0f;
	#endregion
	
	/// <summary>
	/// Shared by every sound method and by Pause and Play. Each method overwrites its volume, so
	/// the source keeps the level of the last sound played.
	/// </summary>
	private AudioSource a_audio;

	void Awake()
	{
		a_audio = GetComponent<AudioSource>();
	}
	
	public void Pause()
	{
		// The isPlaying guards make a repeated Pause, or a Play while already playing, do nothing.
		if(a_audio.isPlaying)
		{
			a_audio.Pause();
		}
	}
	
	public void Play()
	{
		if(!a_audio.isPlaying)
		{
			a_audio.Play();
		}
	}

	#region Play Sound
	// GAMEPLAY
	public void GameUnlock()
	{
		// The flag is read at call time, so turning sound off blocks new effects but does not stop
		// ones already sounding.
		if(!AudioButton.IS_SOUND_OFF)
		{
			// Volume is set before the shot because PlayOneShot plays at the source volume. All
			// effects share this source, so the new level also applies to earlier shots still
			// sounding.
			a_audio.volume = Mathf.Clamp01(gameUnlockVolume);
			a_audio.PlayOneShot(gameUnlockMusic);
		}
	}
	
	public void Achievement()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(achievementVolume);
			a_audio.PlayOneShot(achievement);
		}
	}
	
	public void Click()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(buttonVolume);
			a_audio.PlayOneShot(buttonClick);
		}
	}
	
	/// <summary>
	/// Every method below follows the same three steps. Adding an effect needs a clip field, a
	/// volume field and one more method in this form.
	/// </summary>
	public void CarHitBarrel1()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(carHitBarrel1Volume);
			a_audio.PlayOneShot(carHitBarrel1);
		}
	}
	
	public void CarHitBarrel2()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(carHitBarrel2Volume);
			a_audio.PlayOneShot(carHitBarrel2);
		}
	}
	
	public void CarHitBomb()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(carHitBombVolume);
			a_audio.PlayOneShot(carHitBomb);
		}
	}
	
	public void CarHitBrick1()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(carHitBrick1Volume);
			a_audio.PlayOneShot(carHitBrick1);
		}
	}
	
	public void CarHitBrick2()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(carHitBrick2Volume);
			a_audio.PlayOneShot(carHitBrick2);
		}
	}
	
	public void CarHitCargo()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(carHitCargoVolume);
			a_audio.PlayOneShot(carHitCargo);
		}
	}
	
	public void CarHitCrate1()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(carHitCrate1Volume);
			a_audio.PlayOneShot(carHitCrate1);
		}
	}
	
	public void CarHitCrate2()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(carHitCrate2Volume);
			a_audio.PlayOneShot(carHitCrate2);
		}
	}
	
	public void CarHitCrate3()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(carHitCrate3Volume);
			a_audio.PlayOneShot(carHitCrate3);
		}
	}
	
	public void CarHitLogs()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(carHitLogsVolume);
			a_audio.PlayOneShot(carHitLogs);
		}
	}
	
	public void CarHitSpike()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(carHitSpikeVolume);
			a_audio.PlayOneShot(carHitSpike);
		}
	}
	
	public void CarHitWall()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(carHitWallVolume);
			a_audio.PlayOneShot(carHitWall);
		}
	}
	
	public void CollectBoost()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(collectBoostVolume);
			a_audio.PlayOneShot(collectBoost);
		}
	}
	
	public void CollectCoin()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(collectCoinVolume);
			a_audio.PlayOneShot(collectCoin);
		}
	}
	
	public void CollectFuel()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(collectFuelVolume);
			a_audio.PlayOneShot(collectFuel);
		}
	}
	
	public void CollectWrench()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(collectWrenchVolume);
			a_audio.PlayOneShot(collectWrench);
		}
	}
	
	public void ImpactWrench()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(impactWrenchVolume);
			a_audio.PlayOneShot(impactWrench);
		}
	}
	
	public void LapComplete()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(lapCompleteVolume);
			a_audio.PlayOneShot(lapComplete);
		}
	}
	
	public void ModeSelect()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(modeSelectVolume);
			a_audio.PlayOneShot(modeSelect);
		}
	}
	
	public void ModeUnlocked()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(modeUnlockedVolume);
			a_audio.PlayOneShot(modeUnlocked);
		}
	}
	
	public void ResultImproved()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(resultImprovedVolume);
			a_audio.PlayOneShot(resultImproved);
		}
	}
	
	public void Startlights_321()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(startlights_321Volume);
			a_audio.PlayOneShot(startlights_321);
		}
	}
	
	/// <summary>
	/// Its own volume field lets the Go cue be tuned separately from the 3-2-1 cue.
	/// </summary>
	public void Startlights_go()
	{
		if(!AudioButton.IS_SOUND_OFF)
		{
			a_audio.volume = Mathf.Clamp01(startlights_goVolume);
			a_audio.PlayOneShot(startlights_go);
		}
	}
	#endregion
}
