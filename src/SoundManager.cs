/*
 * Keeps one persistent audio object that plays clips through three AudioSources it adds to itself:
 * looping background, looping music, and a non-looping effects source. Static methods forward to
 * the single instance, and the name-based ones search the musics or sounds arrays. Start mutes
 * sources from GlobalValues flags, which relies on Awake having created them first.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour {

	public AudioClip[] musics;
	public AudioClip[] sounds;

	/// <summary>
	/// Set by the first Awake to run; later copies destroy themselves, so this stays the first
	/// manager.
	/// </summary>
	public static SoundManager instance;

	AudioSource musicAudio;
	AudioSource bgAudio;
	[HideInInspector]
	public AudioSource soundFx;

	/// <summary>
	/// These static volume properties read instance without a null check, so they need an
	/// initialised manager.
	/// </summary>
	public static float BgAudioVolume {
		get { return instance.bgAudio.volume; }
		set { instance.bgAudio.volume = value; }
	}

	public static float MusicVolume {
		get { return instance.musicAudio.volume; }
		set { instance.musicAudio.volume = value; }
	}

	public static float SoundVolume {
		get { return instance.soundFx.volume; }
		set { instance.soundFx.volume = value; }
	}

	void Awake () {
		if(instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}else{
			// A duplicate returns here before adding sources, so only the surviving object owns
			// AudioSources.
			Destroy(gameObject);
			return;
		}
		bgAudio = gameObject.AddComponent<AudioSource>();
		bgAudio.loop = true;
		bgAudio.volume = 1;
		
		musicAudio = gameObject.AddComponent<AudioSource>();
		musicAudio.loop = true;
		musicAudio.volume = 1;
		
		// Not looped, because effects play through PlayOneShot, which lets several clips overlap
		// on one source.
		soundFx = gameObject.AddComponent<AudioSource>();
		soundFx.volume = 1;
	}

	void Start(){
		if(!GlobalValues.isMusic)
		{
			musicAudio.volume = 0;
			bgAudio.volume = 0;
		}
		
		if(!GlobalValues.isSound)
		{
			soundFx.volume = 0;
		}
	}
	public static void PlaySfx(AudioClip clip)
	{
		instance.PlaySound(clip, instance.soundFx);
	}
	
	public static void PlaySfx(AudioClip clip, float volume)
	{
		instance.PlaySound(clip, instance.soundFx, volume);
	}

	public static void PlaySfx(string nameSound)
	{
		if(instance == null)
		{
			Debug.Log("No SoundManager found");
			return;
		}

		instance.PlaySound(nameSound, instance.sounds, instance.soundFx);
	}
	
	public static void StopBgAudio(string nameBgAudio)
	{
	    if(instance == null)
        {
        Debug.Log("No SoundManager Found");
        return;
		}
		instance.StopMusic (nameBgAudio, instance.musics, instance.bgAudio);
	}


	public static void StopMusic(string nameMusic)
	{
		if(instance == null)
		{
			Debug.Log("No SoundManager Found");
			return;
		}

		instance.StopMusic (nameMusic, instance.musics, instance.musicAudio);
	}

	public static void PlayMusic(string nameMusic)
	{
		if(instance == null)
		{
			Debug.Log("No SoundManager found");
			return;
		}

		instance.PlayMusic(nameMusic, instance.musics, instance.musicAudio);
	}

	public static void PlayBgAudio(string nameMusic)
	{
		if(instance == null)
		{
			Debug.Log("No SoundManager found");
			return;
		}

		instance.PlayMusic(nameMusic, instance.musics, instance.bgAudio);
	}

	/// <summary>
	/// Linear search by clip name; the first match plays and returns, otherwise a message is
	/// logged.
	/// </summary>
	void PlaySound(string name, AudioClip[] pool, AudioSource audio)
	{
		foreach(AudioClip a in pool)
		{
			if(a.name == name)
			{
				PlaySound(a, audio);
                return;
			}
		}

		Debug.Log("No audio found, check the name correctly " + name);
	}

	/// <summary>
	/// Walks the whole pool; each matching name stops the source, and nothing is logged when no
	/// name matches.
	/// </summary>
	void StopMusic(string name, AudioClip[] pool, AudioSource audio)
	{
		foreach(AudioClip a in pool)
		{
			if(a.name == name)
			{
				StopMusic(a, audio);
			}
		}
	}

	void PlayMusic(string name, AudioClip[] pool, AudioSource audio)
	{
		foreach(AudioClip a in pool)
		{
			if(a.name == name)
			{
				PlayMusic(a, audio);
				return;
			}
		}

		Debug.Log("No audio found, check the name correctly " + name);
	}
	
	/// <summary>
	/// The clip argument is not checked; the source stops if anything is playing on it.
	/// </summary>
	void StopMusic(AudioClip clip, AudioSource audioOut)
	{
	    if(audioOut.isPlaying)
	    {
	        audioOut.Stop();
	    }
	}

	/// <summary>
	/// Assigning the clip and calling Play restarts the source from the beginning with the new
	/// clip.
	/// </summary>
	void PlayMusic(AudioClip clip, AudioSource audioOut)
	{
		audioOut.clip = clip;
		audioOut.Play();
	}

	void PlaySound(AudioClip clip, AudioSource audioOut)
	{
		audioOut.PlayOneShot(clip, SoundVolume);
	}
	
	public static void PlayBgAudioOneShot(string nameMusic)
	{
		if(instance == null)
		{
			Debug.Log("No SoundManager found");
			return;
		}
		
		instance.PlaySound(nameMusic, instance.sounds, instance.bgAudio);
	}

	/// <summary>
	/// The scale is the effects volume times the argument, e.g. SoundVolume 0.8 and volume 0.5 give
	/// 0.4.
	/// </summary>
	void PlaySound(AudioClip clip, AudioSource audioOut, float volume)
	{
		audioOut.PlayOneShot(clip, SoundVolume * volume);
	}
}
