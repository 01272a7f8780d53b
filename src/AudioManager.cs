/*
 * Finds the music, sound and car-sound players among its children and publishes them as static
 * fields.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public static MusicManager Music;
	public static SoundManager Sound;
	public static CarSoundManager CarSound;
	
	public void Awake ()
	{
		CarSound = GetComponentInChildren<CarSoundManager>();
		
		Sound = GetComponentInChildren<SoundManager> ();
		
		Music = GetComponentInChildren<MusicManager> ();
	}
}
