using UnityEngine;

public class BGSoundController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Loops MENU_BG at half volume. If sound is off or paused now, nothing starts it later.
		SoundManager.playSound(SOUND_CLIP.MENU_BG,this.transform,0.5f,true);
	}
}
