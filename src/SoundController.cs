/*
 * Turns a numeric sound code into a SoundManager clip on this object: 1 plays TITLE_SOUND without
 * looping, 2 POPUP_SOUND, 5 BUTTON_CLICK, and every other code does nothing.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

	private static SoundController	_instance		=	null;
	public static	SoundController 	SharedInstance 
	{
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(SoundController)) as SoundController;
			}
			return _instance;
		}
		
	}
	
	public  void playSound(float playIndex)
	{
		// Convert.ToInt16 rounds to nearest with halves to even, so 1.5 becomes 2.
		int index = System.Convert.ToInt16(playIndex);
		switch(index)
		{
		case 1:
			SoundManager.playSound(SOUND_CLIP.TITLE_SOUND, transform,1,false);
			
			break;
		case 2 :
			SoundManager.playSound(SOUND_CLIP.POPUP_SOUND, transform,1);
			
			break;
		case 3:
			break;
		
		
		case 4:
			break;
				
		case 5:
			SoundManager.playSound(SOUND_CLIP.BUTTON_CLICK, transform,1);
			
			break;
		
		case 6: 
			break;
		default :
			break;
		}
		
	}
}
