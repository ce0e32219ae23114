/*
 * Plays enum-named clips on a caller's transform, loading each from Resources under "SOUNDS/" on
 * first use and caching it in SoundClip. Static helpers reach the cache and flags through
 * SharedInstance, so a SoundManager must exist in the scene, and delayed actions run as coroutines
 * on it. Sound and music flags persist in PlayerPrefs. Stopping a clip clears its cache slot, so
 * the next play reloads it.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {
	
	/// <summary>
	/// Keyed by (int)SOUND_CLIP; a null value means not yet loaded, absent from Resources, or
	/// cleared by RemoveSoundFile.
	/// </summary>
	public Hashtable			SoundClip			=	new Hashtable();		
		
	public bool					soundON;
	public bool					musicON;
	
	private static SoundManager	_instance			=	null;
	public static	SoundManager 	SharedInstance 
	{
		get {
			if (_instance == null) {
					_instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
			}
			return _instance;
		}
		set{
			_instance = value;
		}
	}
	void Awake()
	{
		// A stored 0 means on, so a first run with no saved key starts with sound and music on;
		// the setters write the inverse.
		soundON 	= 	PlayerPrefs.GetInt("soundON") == 0 ? true:false;
		musicON 	= 	PlayerPrefs.GetInt("musicON") == 0 ? true:false;
	}
	
	public void setSoundMode(bool soundMode)
	{	
		soundON	=	soundMode; 
		PlayerPrefs.SetInt("soundON",soundON?0:1);
		// Turning sound off also mutes the global AudioListener, and turning it on restores full
		// volume.
		setVolume(soundON?1:0);
	}
	public void setMusicMode(bool musicMode)
	{
		musicON	=	musicMode; 
		PlayerPrefs.SetInt("musicON",musicON?0:1);
	}
	
	public static AudioClip getClip(SOUND_CLIP clipIndex)
	{
		if(SharedInstance.SoundClip[(int)clipIndex] == null)
		{
			SharedInstance.SoundClip[(int)clipIndex]  = Resources.Load("SOUNDS/"+clipIndex) as AudioClip;
		}
		return SharedInstance.SoundClip[(int)clipIndex] as AudioClip;
	}
	
	/// <summary>
	/// stopSound clears the previous clip's slot a frame later, when the new clip is normally
	/// playing, so only the slot is cleared and the asset is not unloaded.
	/// </summary>
	public static void  playReplaceSound(SOUND_CLIP  previousClip, SOUND_CLIP currentClip , float volume)
	{
		stopSound(previousClip ,GameManager.SharedInstance.BGSoundTransform);
		playMusicSound(currentClip , GameManager.SharedInstance.BGSoundTransform , volume , true);
	}
	
	public static void playSound(SOUND_CLIP clipIndex, Transform soundObject ,float volume , bool loop = false)
	{
		if(soundObject == null || !SharedInstance.soundON || GameManager.SharedInstance.isSoundPause){ 
			return;	
		}
		AudioSource temp;
		// Each transform holds a single AudioSource, added here when missing, so a later clip
		// replaces the earlier one on it.
		if(soundObject.audio == null)
		{
			soundObject.gameObject.AddComponent("AudioSource");	
			temp	=	soundObject.audio;
			temp.loop = loop;
		}
		else
		{
			temp	=	soundObject.audio;
			temp.loop = loop;
		}
		temp.enabled		=	true;
		
		
		if(SharedInstance.SoundClip[(int)clipIndex] == null)
		{
			SharedInstance.SoundClip[(int)clipIndex]  = Resources.Load("SOUNDS/"+clipIndex) as AudioClip;
		}
		
		if(temp == null || !temp.enabled || !SharedInstance.soundON || SharedInstance.SoundClip[(int)clipIndex] == null)
		{
			return;
		}
		// A non-looping request restarts the source; a looping request on a source already playing
		// leaves the current clip running unchanged.
		if(!temp.loop)
			temp.audio.Stop();
		
		if(!temp.audio.isPlaying)
		{	
			temp.clip		=	SharedInstance.SoundClip[(int)clipIndex] as AudioClip;
			// Button clicks ignore AudioListener volume, and the flag stays set on that source for
			// later clips.
			if(clipIndex == SOUND_CLIP.BUTTON_CLICK)
				temp.audio.ignoreListenerVolume = true;
			
				temp.audio.volume	=	volume;
			
			temp.audio.Play();
		}
	}

	public static void playMusicSound(SOUND_CLIP clipIndex, Transform soundObject ,float volume , bool loop = false)
	{
			Debug.Log("Its in Music");
		if(soundObject == null || !SharedInstance.soundON || GameManager.SharedInstance.isSoundPause){ 
			return;	
		}
		AudioSource temp;
		if(soundObject.audio == null)
		{
			soundObject.gameObject.AddComponent("AudioSource");	
			temp	=	soundObject.audio;
			temp.loop = loop;
		}
		else
		{
			temp	=	soundObject.audio;
			temp.loop = loop;
		}
		temp.enabled		=	true;
		if(SharedInstance.SoundClip[(int)clipIndex] == null)
		{
			SharedInstance.SoundClip[(int)clipIndex]  = Resources.Load("SOUNDS/"+clipIndex) as AudioClip;
		}
		
		if(temp == null || !temp.enabled || !SharedInstance.soundON || SharedInstance.SoundClip[(int)clipIndex] == null)
		{ 
			return;
		}
		if(!temp.loop)
			temp.audio.Stop();
		
		if(!temp.audio.isPlaying)
		{	
			temp.clip		=	SharedInstance.SoundClip[(int)clipIndex] as AudioClip;
			if(clipIndex == SOUND_CLIP.BUTTON_CLICK)
				temp.audio.ignoreListenerVolume = true;
			
			temp.audio.volume	=	volume;
			
			temp.audio.Play();
		}
	}
	
	/// <summary>
	/// PlayOneShot layers the clip over whatever the source is playing and leaves its clip, loop
	/// and volume unchanged.
	/// </summary>
	public static void playSoundOneShot(SOUND_CLIP clipIndex, Transform soundObject)
	{	
		if(!SharedInstance.soundON || GameManager.SharedInstance.isSoundPause){
			return;	
		}
		if(soundObject.audio == null)
		{
			soundObject.gameObject.AddComponent("AudioSource");	
		}
		
		if(SharedInstance.SoundClip[(int)clipIndex] == null)
		{
			SharedInstance.SoundClip[(int)clipIndex]  = Resources.Load("SOUNDS/"+clipIndex) as AudioClip;
		}
		if(SharedInstance.soundON && SharedInstance.SoundClip[(int)clipIndex] != null)
			soundObject.audio.PlayOneShot(SharedInstance.SoundClip[(int)clipIndex] as AudioClip);
		
	}
	
	public void setAudioSourceVolume(Transform audioSrc , float Volume , float sec)
	{
		StartCoroutine(setAudioSourceVolume_(audioSrc , Volume , sec));
	}
	IEnumerator setAudioSourceVolume_(Transform audioSrc , float Volume , float sec)
	{
		// Volume drops to 0 at once and returns to the given level after sec seconds; the null
		// checks cover a source destroyed meanwhile.
		if(audioSrc != null)
			audioSrc.audio.volume = 0;
		
		yield return new WaitForSeconds(sec);
		
		if(audioSrc != null)
			audioSrc.audio.volume = Volume;
	}
	
	public static void PlaySoundAfter(SOUND_CLIP clipIndex , Transform soundObject , float sec , float volume , bool oneTimePlay ,bool loop = false)
	{
		if(!SharedInstance.soundON || GameManager.SharedInstance.isSoundPause){
			return;	
		}
		if(soundObject.audio == null)
		{
			soundObject.gameObject.AddComponent("AudioSource");	
		}
		
		// The public startSound takes volume last and forwards it in the coroutine overload's
		// order (volume, oneTimePlay, loop), so the two signatures must stay matched.
		SharedInstance.startSound(clipIndex,soundObject,sec,oneTimePlay,loop,volume);
	}
	public void startSound(SOUND_CLIP clipIndex , Transform soundObject , float sec , bool oneTimePlay , bool loop , float volume)
	{
		StartCoroutine(startSound(clipIndex ,soundObject , sec , volume , oneTimePlay , loop));
	}
	IEnumerator startSound(SOUND_CLIP clipIndex , Transform audioSrc , float sec  , float volume , bool oneTimePlay  , bool loop = false)
	{
		yield return new WaitForSeconds(sec);
		if(oneTimePlay)
		{
			playSoundOneShot(clipIndex , audioSrc);
		}else
		{
			playSound(clipIndex , audioSrc, volume , loop);
		}
	}
	
	public static void stopSound(SOUND_CLIP  clipIndex , Transform soundObject)
	{
		if(soundObject.audio == null)
			return;
		
	
		soundObject.audio.Stop();
		SharedInstance.Remove(clipIndex , 0 , soundObject.audio);
		
	}
	public static void stopSoundAfter(SOUND_CLIP  clipIndex , Transform soundObject , float sec)
	{
		if(soundObject.audio == null)
			return;
		SharedInstance.Remove(clipIndex , sec , soundObject.audio);
	}
		
	void Remove(SOUND_CLIP clipIndex , float sec , AudioSource audioSrc)
	{
		StartCoroutine(RemoveSoundFile(clipIndex ,sec , audioSrc));
	}
	IEnumerator RemoveSoundFile(SOUND_CLIP clipIndex , float sec, AudioSource audioSrc)
	{
		yield return new WaitForSeconds(sec);
		// The asset is unloaded only if the source is idle when the delay ends, but the cache slot
		// is cleared either way.
		if(audioSrc != null && !audioSrc.isPlaying)
		{
			audioSrc.Stop();
			Resources.UnloadAsset(audioSrc.clip);
			audioSrc.clip = null;
		}		
		SoundClip[(int)clipIndex] = null;
	}
	
	public static void setVolume(float Volume)
	{
		AudioListener.volume	=	Volume;
	}
	
	public static void setVolume(Transform audioSrc , float Volume)
	{
		if(audioSrc != null)
			audioSrc.audio.volume = Volume;
	}
	
	public void PauseSound()
	{
		AudioListener.pause = true;
		setVolume(0);
	}
	/// <summary>
	/// Resume sets the listener volume to 1, not to any level in use before the pause.
	/// </summary>
	public void ResumeSound()
	{
		AudioListener.pause = false;
		setVolume(1);
	}
	

}
