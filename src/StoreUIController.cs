/*
 * Runs the store screen. Start looks up each GUI texture by name and rescales it, then slides the
 * bottom buttons in and shows the no-ads panel first. Update turns each left click into TapControl
 * hit tests for the home and more-games buttons. GivingCoinsValue starts a purchase for an index.
 * showCoinsEffect switches which pack panel is visible.
 */
using UnityEngine;


public class StoreUIController : MonoBehaviour
{
	//******* Attributes *******//

	private static StoreUIController _instance = null;
	
	/// <summary>
	/// The lazy lookup returns null when no StoreUIController is in the scene. The setter lets
	/// other code replace or clear the cached instance.
	/// </summary>
	public static StoreUIController SharedInstance {
		get {
			if(_instance == null)  {
				_instance = FindObjectOfType(typeof(StoreUIController)) as StoreUIController;			
			}
			return _instance;
		}
		set{ _instance = value;}
	}
	

	private GUITexture TEX_MENU_BG;
	private GUITexture TEX_COMMON_FRAME;
	private GUITexture BTN_RESET;
	private GUITexture TEX_MENU_FRAME;
	private GUITexture TEX_STORE;
	private GUITexture TEX_COINPACK_1;
	private GUITexture TEX_COINPACK_2;
	private GUITexture TEX_COINPACK_3;
	private GUITexture TEX_COINPACK_4;
	private GUITexture TEX_COINPACK_5;
	private GUITexture TEX_NOADS;
	private GUITexture BTN_BUY;
	private GUITexture BTN_HELP;
	private GUITexture BTN_MORE_GAME;
	private GUITexture BTN_HOME;
	private GUITexture BTN_RIGHT;
	private GUITexture BTN_LEFT;
	
	public GameObject StoreUI;
	public int SelectedCoinPack = 1;
		//**********************************		

	
	void Start ()
	{
		// GetFromHierachy must run first, because SetToiTweenEffect uses the fields it fills.
		GetFromHierachy();
		SetToAudioListener();
		SetToiTweenEffect();
	}
	// Get all variables from hierachy
	//**********************************		
	private void GetFromHierachy(){
		// Each object must exist under exactly this name, or the guiTexture access fails.
		TEX_MENU_BG = GameObject.Find ("TEX_MENU_BG").guiTexture;
		SetToScaleController(TEX_MENU_BG);
		TEX_MENU_FRAME = GameObject.Find ("TEX_MENU_FRAME").guiTexture;
		SetToScaleController(TEX_MENU_FRAME);
		TEX_COMMON_FRAME = GameObject.Find ("TEX_COMMON_FRAME").guiTexture;
		SetToScaleController(TEX_COMMON_FRAME);
		BTN_RESET = GameObject.Find ("BTN_RESET").guiTexture;
		SetToScaleController(BTN_RESET);
		BTN_HELP = GameObject.Find ("BTN_HELP").guiTexture;
		SetToScaleController(BTN_HELP);
		BTN_MORE_GAME = GameObject.Find ("BTN_MORE_GAME").guiTexture;
		SetToScaleController(BTN_MORE_GAME);
		BTN_HOME = GameObject.Find ("BTN_HOME").guiTexture;
		SetToScaleController(BTN_HOME);
		TEX_STORE = GameObject.Find ("TEX_STORE").guiTexture;
		SetToScaleController(TEX_STORE);
		BTN_RIGHT = GameObject.Find ("BTN_RIGHT").guiTexture;
		SetToScaleController(BTN_RIGHT);
		BTN_LEFT = GameObject.Find ("BTN_LEFT").guiTexture;
		SetToScaleController(BTN_LEFT);
		TEX_COINPACK_1 = GameObject.Find ("TEX_COINPACK_1").guiTexture;
		SetToScaleController(TEX_COINPACK_1);
		TEX_COINPACK_2 = GameObject.Find ("TEX_COINPACK_2").guiTexture;
		SetToScaleController(TEX_COINPACK_2);
		TEX_COINPACK_3 = GameObject.Find ("TEX_COINPACK_3").guiTexture;
		SetToScaleController(TEX_COINPACK_3);
		TEX_COINPACK_4 = GameObject.Find ("TEX_COINPACK_4").guiTexture;
		SetToScaleController(TEX_COINPACK_4);
		TEX_COINPACK_5 = GameObject.Find ("TEX_COINPACK_5").guiTexture;
		SetToScaleController(TEX_COINPACK_5);
		TEX_NOADS = GameObject.Find ("TEX_NOADS").guiTexture;
		SetToScaleController(TEX_NOADS);
		BTN_BUY = GameObject.Find ("BTN_BUY").guiTexture;
		SetToScaleController(BTN_BUY);

	}
	
	void SetToScaleController (GUITexture guiObject){
		// Passes the texture's current inset width and height, at offset 0,0, to
		// ScaleController.scaledRect and stores the result as the new inset.
		guiObject.pixelInset =  ScaleController.scaledRect(0,0,guiObject.gameObject.guiTexture.pixelInset.width,guiObject.gameObject.guiTexture.pixelInset.height);
		
	}
	public void SetToAudioListener( ){
		
	}
	private void SetToiTweenEffect(){
		// Both buttons slide to y 0.045 with the same ease. The home button starts 0.2 s later,
		// giving a staggered entry.
		iTween.MoveTo(BTN_MORE_GAME.gameObject, iTween.Hash("y",0.045, "time", 0.5, "delay", 1.3, "volume", 1.0, "easeType", "easeOutExpo"));
		iTween.MoveTo(BTN_HOME.gameObject, iTween.Hash("y",0.045, "time", 0.5, "delay", 1.5, "volume", 1.0, "easeType", "easeOutExpo"));
		// The starting state matches case 1 of showCoinsEffect, where the no-ads panel is visible
		// and all coin packs are hidden.
		SelectedCoinPack = 1;
		TEX_COINPACK_1.gameObject.SetActive(false);
		TEX_COINPACK_2.gameObject.SetActive(false);
		TEX_COINPACK_3.gameObject.SetActive(false);
		TEX_COINPACK_4.gameObject.SetActive(false);
		TEX_COINPACK_5.gameObject.SetActive(false);
		TEX_NOADS.gameObject.SetActive(true);
	}
	void Update ()
	{
		if (Input.GetMouseButtonDown(0)) {
			// The screen-space mouse position drops its z when passed as a Vector2, matching
			// GetScreenRect's pixel coordinates.
			TapControl( Input.mousePosition );
		}
		 
	}
	
	private void TapControl(Vector2 mPosition) {
		
		// The two checks are independent, so a tap inside both rects triggers both actions.
		if (BTN_HOME.GetScreenRect().Contains(mPosition)){
		  SoundManager.playSound(SOUND_CLIP.BUTTON_CLICK, transform, 1.0f, false);
          GameManager.SharedInstance.SetToActiveButton(BTN_HOME.gameObject, "MainMenu",0);
		}
		if (BTN_MORE_GAME.GetScreenRect().Contains (mPosition)) {
			SoundManager.playSound (SOUND_CLIP.BUTTON_CLICK, transform, 1.0f, false);
			GameConfigs2015.moreGames();
		}
	}
	

	public void GivingCoinsValue(int coinsVal){
		// Indexes 0 to 5 each buy the SKU at the same index of allSkus, with 0 being the no-ads
		// product. Any other value does nothing.
		switch (coinsVal) {
			case 0:
				Debug.Log ("0th NOADS");
				GoogleIAB.purchaseProduct(OBMENOInApps.Instance.allSkus[0]);
			break;
			
			case 1:
				Debug.Log ("1st");
				GoogleIAB.purchaseProduct(OBMENOInApps.Instance.allSkus[1]);				
			break;
			
			case 2:
				Debug.Log ("2nd");
				GoogleIAB.purchaseProduct(OBMENOInApps.Instance.allSkus[2]);
			break;
			
			case 3:
				Debug.Log ("3rd");
				GoogleIAB.purchaseProduct(OBMENOInApps.Instance.allSkus[3]);
			break;
			
			case 4:
				Debug.Log ("4th");
				GoogleIAB.purchaseProduct(OBMENOInApps.Instance.allSkus[4]);
			break;
			
			case 5:
				Debug.Log ("5th");
				GoogleIAB.purchaseProduct(OBMENOInApps.Instance.allSkus[5]);
			break;
		}
	}	private void showCoinsEffect(int buyCoinsID){
			// Id n shows the panel before it, with id 1 showing no-ads and id 2 showing pack 1.
			// Only the neighbouring panels are hidden, so the view stays correct only when the id
			// moves by one. For example, going from 3 to 4 shows pack 3 and hides packs 2 and 4.
			switch(buyCoinsID)
			{
				case 1:
					TEX_NOADS.gameObject.SetActive(true);
					TEX_COINPACK_1.gameObject.SetActive(false);
					break;
				case 2:
					TEX_COINPACK_1.gameObject.SetActive(true);
					TEX_COINPACK_2.gameObject.SetActive(false);
					TEX_NOADS.gameObject.SetActive(false);
					break;						
				case 3:	
					TEX_COINPACK_2.gameObject.SetActive(true);
					TEX_COINPACK_3.gameObject.SetActive(false);
					TEX_COINPACK_1.gameObject.SetActive(false);
					break;
				case 4:		
					TEX_COINPACK_3.gameObject.SetActive(true);
					TEX_COINPACK_2.gameObject.SetActive(false);
					TEX_COINPACK_4.gameObject.SetActive(false);
					break;
				case 5:		
					TEX_COINPACK_4.gameObject.SetActive(true);
					TEX_COINPACK_3.gameObject.SetActive(false);
					TEX_COINPACK_5.gameObject.SetActive(false);
					break;
				// At the last id, pack 5 is shown and pack 4 is hidden.
				case 6:		
					TEX_COINPACK_5.gameObject.SetActive(true);
					TEX_COINPACK_4.gameObject.SetActive(false);
					break;
			}		
	}

}
