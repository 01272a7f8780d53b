/*
 * Switches one AudioSource between menu, game, unlock and game-over music, applying each clip's
 * clamped volume. Every switch assigns the clip even while music is muted but calls Play only when
 * AudioButton.IS_MUSIC_OFF is clear, so a later Play starts the right track.
 */
using UnityEngine;

[RequireComponent (typeof(AudioListener))]
[RequireComponent (typeof(AudioSource))]
public class MusicManager : MonoBehaviour 
{
	public bool playAtStart;

	public AudioClip mainMusic;
	public AudioClip gameMusic;
	public AudioClip gameUnlockMusic;
	public AudioClip gameOverMusic;
	
	public float mainVolume = 1f;
	public float gameVolume = 1f;
	public float gameUnlockVolume = 1f;
	public float gameOverVolume = 1f;

    private AudioSource a_audio;

	void Awake ()
	{
		//get audio
		a_audio = GetComponent<AudioSource>();
		
		// Starting menu music from Awake relies on a_audio being fetched just above.
		if (playAtStart == true) 
		{
			Menu ();
		}
	}
	
	public void Pause() 
	{
		if (a_audio.isPlaying) 
		{
			a_audio.Pause ();
		}
	}
	
	public void Play() 
	{
		if (!a_audio.isPlaying) 
		{
			a_audio.Play ();
		}
	}
	
	public void Stop() 
	{
		a_audio.Stop ();
	}
	
	public void Menu () 
	{
		if (a_audio.isPlaying) 
		{
			// While another clip plays, the menu clip replaces it; if the menu clip is already
			// playing, nothing changes.
			if (a_audio.clip != mainMusic) 
			{
				a_audio.loop = true;
				a_audio.volume = Mathf.Clamp01(mainVolume);
				a_audio.clip = mainMusic;
                if (!AudioButton.IS_MUSIC_OFF)
                    a_audio.Play();
			}
		} 
		else 
		{
			// Not playing: the menu clip starts, even when it is already the one assigned.
			a_audio.Stop ();
			a_audio.loop = true;
			a_audio.volume = Mathf.Clamp01(mainVolume);
			a_audio.clip = mainMusic;
            if (!AudioButton.IS_MUSIC_OFF)
                a_audio.Play();

		}
	}
	
	public void Game () 
	{
		// Game restarts its clip from the beginning whenever music is on, even if game music was
		// already playing.
		if (a_audio.isPlaying) 
		{
			a_audio.Stop ();
		}
		a_audio.loop = true;
		a_audio.volume = Mathf.Clamp01(gameVolume);
		a_audio.clip = gameMusic;
        if(!AudioButton.IS_MUSIC_OFF)
            a_audio.Play();
	}
	
	public void GameUnlock () 
	{
		// Unlock and game-over clips play once without looping, and a missing clip leaves the
		// current music untouched.
		if(gameUnlockMusic != null)
		{
			a_audio.loop = false;
			a_audio.volume = Mathf.Clamp01(gameUnlockVolume);
			a_audio.clip = gameUnlockMusic;
            if (!AudioButton.IS_MUSIC_OFF)
                a_audio.Play();
		}
	}
	
	public void Gameover () 
	{
		if(gameOverMusic != null)
		{
			a_audio.loop = false;
			a_audio.volume = Mathf.Clamp01(gameOverVolume);
			a_audio.clip = gameOverMusic;
            if (!AudioButton.IS_MUSIC_OFF)
                a_audio.Play();
		}
	}
}
