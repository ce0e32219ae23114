/*
 * StartRace requests the help screen while isFirstTime is 0 or unset.
 */
using UnityEngine;

public class StopCameraAnimation : MonoBehaviour {
	
	void StartRace()
	{
		if(PlayerPrefs.GetInt("isFirstTime") == 0)
		{
			InGameController.SharedInstance.isShowHelpScreen = true;
		}
		else
		{
			
		}
	}
}
