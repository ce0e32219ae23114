/*
 * Draws the in-race left and right fire buttons and spawns a bullet prefab for each press. OnGUI
 * first applies ScaleController's GUI scale, so the fixed rects are in its reference layout. The
 * buttons show only when SelectedVehicle.current_VehicleNo is above 1, the race has started and is
 * not over, and the try-again UI is hidden. A press loads BulletLeft or BulletRight from
 * Resources, plays the missile sound and flashes the matching muzzle for 0.25 s.
 */
using UnityEngine;

public class ShootZombie : MonoBehaviour {

	public Transform Bullet;
	public int speed;
	public bool isLeft;
	public bool isRight;
	
	public GameObject InGameUI;
	
	public GameObject MuzzleLeft, MuzzleRight;
	
	private Texture2D BTN_LEFT_FIRE, BTN_RIGHT_FIRE;
	
	private static ShootZombie _instance = null;
	public static ShootZombie SharedInstance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(ShootZombie)) as ShootZombie;
			}
			return _instance;
		}
	}
	
	void Start () 
	{
		BTN_LEFT_FIRE	=	Resources.Load("TEXTURES/InGame/BTN_LEFT_FIRE") 	as Texture2D;
		BTN_RIGHT_FIRE	=	Resources.Load("TEXTURES/InGame/BTN_RIGHT_FIRE") 	as Texture2D;
		
		// Muzzles start hidden and appear only during the flash after a shot.
		MuzzleLeft.gameObject.SetActive(false);
		MuzzleRight.gameObject.SetActive(false);
	}
	
	private void SetToScaleController(GUITexture guiObject)
	{
		guiObject.pixelInset = ScaleController.scaledRect(0,0,guiObject.gameObject.guiTexture.pixelInset.width,guiObject.gameObject.guiTexture.pixelInset.height);
	}
	
	void Update () 
	{
	}
	
	void OnGUI()
	{
		ScaleController.setGUIScale();
	
		if(SelectedVehicle.current_VehicleNo > 1)
		{
			// Passes unless the game is both over and paused; the inner checks do the real gating.
			if(InGameController.SharedInstance.isGameOver == false || InGameController.isPaused == false)
			{
				if(InGameController.SharedInstance.isStartGame && InGameController.SharedInstance.isGameOver == false && 
				InGameController.SharedInstance.TryAgainUI.activeInHierarchy == false)
				{
					if(GUI.Button(new Rect(50,595,136,136), BTN_LEFT_FIRE, GUIStyle.none))
					{
						// The bullet prefab spawns at this transform's pose.
						Instantiate(Resources.Load("PREFABS/BulletLeft"), transform.position, transform.rotation);
						
						SoundManager.playSound(SOUND_CLIP.MISSILE_CAR,transform,1.0f,false);
						MuzzleLeft.gameObject.SetActive(true);
						// Invoke finds the method by name, so renaming deactivateMuzzleL or
						// deactivateMuzzleR breaks the flash without a compile error.
						Invoke("deactivateMuzzleL",0.25f);
					}
				}
				if(InGameController.SharedInstance.isStartGame && InGameController.SharedInstance.isGameOver == false && 
				InGameController.SharedInstance.TryAgainUI.activeInHierarchy == false)
				{
					if (GUI.Button (new Rect (1100, 595, 136, 136), BTN_RIGHT_FIRE, GUIStyle.none))
					{				
						Instantiate(Resources.Load("PREFABS/BulletRight"),
											transform.position, transform.rotation);
						
						SoundManager.playSound(SOUND_CLIP.MISSILE_CAR,transform,1.0f,false);
						MuzzleRight.gameObject.SetActive(true);
						Invoke("deactivateMuzzleR",0.25f);
					}
				}
			}
		}
	}
	
	private void deactivateMuzzleL()
	{
		MuzzleLeft.gameObject.SetActive(false);
	}
	
	private void deactivateMuzzleR()
	{
		MuzzleRight.gameObject.SetActive(false);
	}
	
	public void shootLeft()
	{
	}
	
	public void shootRight()
	{
	}
}
