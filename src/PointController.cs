using UnityEngine;

/// <summary>
/// Floating "+5" coin label drawn at the point position; hides itself once it has risen its full
/// distance.
/// </summary>
public class PointController : MonoBehaviour {

	private float GetHitEffect;
	private float targetPosition;
	private Vector2 ScreenPosition;
	
	public GUIStyle style;
	public Texture2D TEX_doller;
	
	void OnEnable()
	{
		// Screen position is taken once on enable, so the label stays put if the camera moves. Screen
		// y counts up from the bottom and GUI y down from the top, so it is flipped for OnGUI.
		ScreenPosition = Camera.main.WorldToScreenPoint(InGameController.SharedInstance.pointPosition);
		ScreenPosition.y = Screen.height - ScreenPosition.y;
		targetPosition = 20;
		
		SoundManager.playSound(SOUND_CLIP.BUTTON_CLICK, transform, 1.0f, false);
	}
	
	void OnGUI()
	{
		GUI.depth = -1;
		
		GetHitEffect += Time.deltaTime*50;
		
		// Alpha stays above 1 until GetHitEffect passes 75, then drops to 0 over the next 7 units,
		// about 0.14 s at 50 per second.
		GUI.color = new Color(1, 1, 1, 1-(GetHitEffect - 75)/7);
		GUI.BeginGroup (new Rect(ScreenPosition.x, ScreenPosition.y + targetPosition, 100, 100));
		GUI.Label(new Rect(30,3,100,100), "+5", style);
		GUI.DrawTexture(new Rect(0,0,30,30), TEX_doller);
		GUI.EndGroup ();
	}
	
	void Update()
	{
		// Rises at 50 pixels per second, so from 20 it hides after about 0.4 s.
		targetPosition -= Time.deltaTime*50;
		
		if (targetPosition<0)
		{
			// Reset before deactivating so the next enable starts fully opaque.
			GetHitEffect = 0;
			targetPosition = 100;
			gameObject.SetActive(false);
		}
	}
}
