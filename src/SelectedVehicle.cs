/*
 * Shows one of five vehicles at a time and steps through them with on-screen left and right
 * buttons. Start caches the first five children, sets the static mee, scales both buttons and
 * hides ZombieCars 1 to 4. Each tap keeps selectedVehicleNo within 1..5 and calls
 * UpgardeController.SharedInstance.retrunCoinsValue() after a change. It then dims whichever
 * button is at its limit, activates only the matching car and copies the number into the static
 * current_VehicleNo, which ShootZombie reads.
 */
using UnityEngine;
using System.Collections;

public class SelectedVehicle : MonoBehaviour {

	public static SelectedVehicle mee;
	
	public static string selectedVehicleName;
	private GameObject ZombieCar01, ZombieCar02, ZombieCar03, ZombieCar04, ZombieCar05;
	public GameObject[] ZombieCars;
	private GUITexture BTN_LEFT, BTN_RIGHT;
	
	public int selectedVehicleNo = 1;

	/// <summary>
	/// ShootZombie shows its fire buttons only while this is above 1.
	/// </summary>
	public static int current_VehicleNo;
	
	public bool cameFromTruckSel;
	private int bikesUnlocked;
	public static bool cameFromLevelCompeter;
	
	private static SelectedVehicle _instance = null;
	public static SelectedVehicle SharedInstance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(SelectedVehicle)) as SelectedVehicle;
			}
			
			return _instance;
		}
		// The setter can replace or clear the cached instance; the getter searches the scene again
		// only when the cache is null.
		set
		{
			_instance = value;
		}
	}
	
	void Start () 
	{
		// Needs at least five children under this object.
		ZombieCar01 = transform.GetChild(0).gameObject;
		ZombieCar02 = transform.GetChild(1).gameObject;
		ZombieCar03 = transform.GetChild(2).gameObject;
		ZombieCar04 = transform.GetChild(3).gameObject;
		ZombieCar05 = transform.GetChild(4).gameObject;
		
		mee = this;
		GetFromHierachy();
	}

	RaycastHit hit = new RaycastHit();
	Ray ray = new Ray();
	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			TapControl(Input.mousePosition);
		}
	}

	private void GetFromHierachy()
	{
		BTN_LEFT = GameObject.Find("BTN_LEFT").guiTexture;
		SetToScaleController(BTN_LEFT);
		
		BTN_RIGHT = GameObject.Find("BTN_RIGHT").guiTexture;
		SetToScaleController(BTN_RIGHT);
	
		// ZombieCars[0] is switched on only when the Player is past z 300; otherwise it keeps the
		// state the scene gave it.
		if(GameObject.Find("Player").transform.position.z > 300.0f)
		{
			ZombieCars[0].SetActive(true);
		}
		ZombieCars[1].SetActive(false);
		ZombieCars[2].SetActive(false);
		ZombieCars[3].SetActive(false);
		ZombieCars[4].SetActive(false);
	
		// Each Start resets the choice to the first vehicle, including the static copy.
		selectedVehicleNo = 1;
		current_VehicleNo = selectedVehicleNo;
	}
	
	private void SetToScaleController(GUITexture guiObject)
	{
		guiObject.pixelInset = ScaleController.scaledRect(0,0,guiObject.gameObject.guiTexture.pixelInset.width,guiObject.gameObject.guiTexture.pixelInset.height);
	}
	
	private void TapControl(Vector2 mPosition)
	{
		// Both rects are tested on every tap, so a point inside both steps down and then up.
		if(BTN_LEFT.GetScreenRect().Contains(mPosition))
		{
			if(selectedVehicleNo > 1)
			{
				SoundManager.playSound(SOUND_CLIP.BUTTON_CLICK,transform,1.0f,false);
				selectedVehicleNo--;
			
				UpgardeController.SharedInstance.retrunCoinsValue();
			
				// A zero-time fade restores full alpha on both buttons after a step, which undoes
				// the dimming below.
				iTween.FadeTo(BTN_LEFT.gameObject,iTween.Hash("alpha", 1.0f, "time", 0.0f, "delay", 0.0f));
					
				iTween.FadeTo(BTN_RIGHT.gameObject,iTween.Hash("alpha", 1, "time", 0.0f, "delay", 0.0f));
			}
		}
		
		if(BTN_RIGHT.GetScreenRect().Contains(mPosition))
		{
			if(selectedVehicleNo < 5)
			{
				SoundManager.playSound(SOUND_CLIP.BUTTON_CLICK,transform,1.0f,false);
				selectedVehicleNo++;
			
				UpgardeController.SharedInstance.retrunCoinsValue();
			
				iTween.FadeTo(BTN_RIGHT.gameObject,iTween.Hash("alpha", 1.0f, "time", 0.0f, "delay", 0.0f));
			
				iTween.FadeTo(BTN_LEFT.gameObject,iTween.Hash("alpha", 1, "time", 0.0f, "delay", 0.0f));
			}
		}
		
		// These checks run on every tap, even one outside both buttons; for example, going right
		// from 4 to 5 sets RIGHT to alpha 0.1 and leaves LEFT at 1.
		if(selectedVehicleNo == 1)
		{
			iTween.FadeTo(BTN_LEFT.gameObject,iTween.Hash("alpha", 0.1f, "time", 0.0f, "delay", 0.0f));
		}
		
		if(selectedVehicleNo == 5)
		{
			iTween.FadeTo(BTN_RIGHT.gameObject,iTween.Hash("alpha", 0.1f, "time", 0.0f, "delay", 0.0f));
		}
				
		// Only index selectedVehicleNo-1 stays active; for example, 3 turns on ZombieCars[2] and
		// turns off 0, 1, 3 and 4.
		if(selectedVehicleNo == 1)
		{
			ZombieCars[0].SetActive(true);

			ZombieCars[1].SetActive(false);
			ZombieCars[2].SetActive(false);
			ZombieCars[3].SetActive(false);
			ZombieCars[4].SetActive(false);
		}
		
		else if(selectedVehicleNo == 2)
		{
			ZombieCars[1].SetActive(true);
			
			ZombieCars[0].SetActive(false);
			ZombieCars[2].SetActive(false);
			ZombieCars[3].SetActive(false);
			ZombieCars[4].SetActive(false);
		}
		else if(selectedVehicleNo == 3)
		{
				ZombieCars[2].SetActive(true);
				
				ZombieCars[0].SetActive(false);
				ZombieCars[1].SetActive(false);
				ZombieCars[3].SetActive(false);
				ZombieCars[4].SetActive(false);
		}
		else if(selectedVehicleNo == 4)
		{
				ZombieCars[3].SetActive(true);
				
				ZombieCars[0].SetActive(false);
				ZombieCars[1].SetActive(false);
				ZombieCars[2].SetActive(false);
				ZombieCars[4].SetActive(false);
		}
		else if(selectedVehicleNo == 5)
		{
				ZombieCars[4].SetActive(true);
				
				ZombieCars[0].SetActive(false);
				ZombieCars[1].SetActive(false);
				ZombieCars[2].SetActive(false);
				ZombieCars[3].SetActive(false);
		}
		
		current_VehicleNo = selectedVehicleNo;
	}
	
IEnumerator waitforgpclicked()
	{
		yield return new WaitForSeconds(2.0f);
	}

private void goToOtherLevel()
	{
		Debug.Log("Vehicle Selected :" + selectedVehicleName);
	}
	
	/// <summary>
	/// Label size is 5% of screen width, so 64 on a 1280-wide screen. Each active lock and its
	/// label are then hidden, so after the call none of lock2 to lock5 shows.
	/// </summary>
	public void checkVehicleLockStatus()
	{
			GameObject lock2 	= GameObject.Find("lock2");
			GameObject lock3 	= GameObject.Find("lock3");
			GameObject lock4 	= GameObject.Find("lock4");
			GameObject lock5 	= GameObject.Find("lock5");
			
			GameObject text2 	= GameObject.Find("text2");
			GameObject text3 	= GameObject.Find("text3");
			GameObject text4 	= GameObject.Find("text4");
			GameObject text5 	= GameObject.Find("text5");
				
			text2.gameObject.guiText.fontSize	= Mathf.RoundToInt(0.05f * Screen.width);
			text3.gameObject.guiText.fontSize	= Mathf.RoundToInt(0.05f * Screen.width);
			text4.gameObject.guiText.fontSize	= Mathf.RoundToInt(0.05f * Screen.width);
			text5.gameObject.guiText.fontSize		= Mathf.RoundToInt(0.05f * Screen.width);
			
			if(lock2.gameObject.activeInHierarchy == true)
			{
				lock2.SetActive(false);
				text2.SetActive(false);
			}
			
			if(lock3.gameObject.activeInHierarchy == true)
			{
				lock3.SetActive(false);
				text3.SetActive(false);
			}
			
			if(lock4.gameObject.activeInHierarchy == true)
			{
				lock4.SetActive(false);
				text4.SetActive(false);
			}
				
			if(lock5.gameObject.activeInHierarchy == true)
			{
				lock5.SetActive(false);
				text5.SetActive(false);
			}
	}
}
