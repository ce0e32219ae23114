/*
 * Drives the vehicle upgrade screen. On Start it looks up each GUI texture and text by object
 * name, rescales them, starts the menu music and slides the controls into place with iTween. Each
 * frame, Update passes a left-button press to TapControl, which hit-tests the press against each
 * button rectangle and then plays a sound, changes scene, buys a vehicle or starts an in-app
 * purchase. retrunCoinsValue reads the vehicle number held by SelectedVehicle and shows that
 * vehicle's graph, price, name and locked state, swapping Play and Buy on screen.
 * checkForCarUnlock spends coins from GameManager and writes the unlock flag and remaining coins
 * to PlayerPrefs, so the "CarN" keys are the state both methods share. A PlayerPrefs counter
 * offers an unlock-all purchase dialog on every third Start.
 */
using UnityEngine;

public class UpgardeController : MonoBehaviour {
    
    /// <summary>
    /// Cached instance for SharedInstance; it stays null until the first lookup or until a value is
    /// assigned through the setter.
    /// </summary>
    private static UpgardeController _instance = null;
    
    /// <summary>
    /// Looks up the instance lazily. While the cache is null, each get searches the scene with
    /// FindObjectOfType, so it returns null if no active UpgardeController exists. The setter lets
    /// another object replace or clear the cached reference.
    /// </summary>
    public static UpgardeController SharedInstance{
        get{
            if(_instance == null){
                _instance = FindObjectOfType(typeof(UpgardeController)) as UpgardeController;
            }
            return _instance;
        }
        set{
            _instance = value;
        }
    }
    
    /// <summary>
    /// These screen elements are filled only by GetFromHierachy from scene objects with matching
    /// names, so Start must run before Update or TapControl touch them.
    /// </summary>
    GUITexture TEX_MENU_FRAME;
    GUITexture TEX_LOADING;
    GUITexture TEX_UPGRADEBG;
    
    GUITexture TEX_UPGRADE;
    GUITexture TEX_LOCKED;
    
    GUITexture TEX_VEHICLE_1;
    GUITexture TEX_VEHICLE_2;
    GUITexture TEX_VEHICLE_3;
    GUITexture TEX_VEHICLE_4;
    GUITexture TEX_VEHICLE_5;	
    GUITexture TEX_COIN;
    GUITexture TEX_VEHICLE_DETAILS;
    GUITexture TEX_COIN_SELF;
    
    GUITexture BTN_HELP;
    GUITexture BTN_MORE_GAME;
    GUITexture BTN_HOME;
    GUITexture BTN_LEFT;
    GUITexture BTN_RIGHT;
    GUITexture BTN_PLAY;
    GUITexture BTN_BUY;
    GUITexture BTN_STORE;
    
    GUITexture CurrentTex;
    GUITexture UNLOCK_ALL_VEHICLES;
    
    /// <summary>
    /// COINS1 displays the price of the selected vehicle; retrunCoinsValue writes its text.
    /// </summary>
    GUIText COINS1;
    GUIText COINS2;
    GUIText COINS3;
    GUIText COINS4;
    GUIText COINS5;
    GUIText VEHICLE_NAME;
    GUIText TEXT_YOURS_COINS;
    
    /// <summary>
    /// Per-vehicle stat graphs. SetToiTweenEffect and each case of retrunCoinsValue leave exactly
    /// one of the five active.
    /// </summary>
    public GUITexture TEX_VEHICLE_1_GRAPH;
    public GUITexture TEX_VEHICLE_2_GRAPH;
    public GUITexture TEX_VEHICLE_3_GRAPH;
    public GUITexture TEX_VEHICLE_4_GRAPH;
    public GUITexture TEX_VEHICLE_5_GRAPH;
    
    /// <summary>
    /// Copied from the selected vehicle number when Play is tapped, and saved under
    /// "InGameVehicleId" for the next scene.
    /// </summary>
    public int InGameVehicleId;
    public GameObject UpgradeUI;
    
    /// <summary>
    /// Price of the vehicle last shown by retrunCoinsValue: 0, 30000, 90000, 240000 or 450000 for
    /// vehicles 1 to 5.
    /// </summary>
    int Coinsvalue;
    string vehicleName;
    public bool is5thVehicleUnlock = false;
    /// <summary>
    /// Visit counter loaded from PlayerPrefs, incremented on each Start and passed to
    /// RequestToBuyAllGuns.
    /// </summary>
    int VehicleSelectionIndex;
    
    void Start ()
    {
        // GetFromHierachy must run first, because SetToiTweenEffect animates the fields it fills.
        GetFromHierachy();
        SetToAudioListener();
        SetToiTweenEffect();
    }
    
    void GetFromHierachy()
    {
        // GameObject.Find returns null when no active object has that name, and reading guiTexture
        // from null then throws. Every later lookup in this method depends on the same naming.
        TEX_LOADING = GameObject.Find ("TEX_LOADING").guiTexture;
        SetToScaleController (TEX_LOADING);
        
        TEX_MENU_FRAME = GameObject.Find ("TEX_MENU_FRAME").guiTexture;
        SetToScaleController (TEX_MENU_FRAME);
        
        BTN_PLAY = GameObject.Find ("BTN_PLAY").guiTexture;
        SetToScaleController (BTN_PLAY);
        
        BTN_HOME = GameObject.Find ("BTN_HOME").guiTexture;
        SetToScaleController (BTN_HOME);
        
        BTN_MORE_GAME = GameObject.Find ("BTN_MORE_GAME").guiTexture;
        SetToScaleController (BTN_MORE_GAME);
        
        TEX_UPGRADEBG = GameObject.Find ("TEX_UPGRADEBG").guiTexture;
        SetToScaleController (TEX_UPGRADEBG);
        
        
        BTN_RIGHT = GameObject.Find ("BTN_RIGHT").guiTexture;
        SetToScaleController (BTN_RIGHT);
        
        BTN_LEFT = GameObject.Find ("BTN_LEFT").guiTexture;
        SetToScaleController (BTN_LEFT);
        
        BTN_BUY = GameObject.Find ("BTN_BUY").guiTexture;
        SetToScaleController (BTN_BUY);
        
        TEX_UPGRADE = GameObject.Find ("TEX_UPGRADE").guiTexture;
        SetToScaleController (TEX_UPGRADE);
        
        TEX_LOCKED = GameObject.Find ("TEX_LOCKED").guiTexture;
        SetToScaleController (TEX_LOCKED);
        
        TEX_COIN_SELF = GameObject.Find ("TEX_COIN_SELF").guiTexture;
        SetToScaleController (TEX_COIN_SELF);
        
        UNLOCK_ALL_VEHICLES = GameObject.Find ("UNLOCK_ALL_VEHICLES").guiTexture;
        SetToScaleController (UNLOCK_ALL_VEHICLES);
        
        
        BTN_STORE = GameObject.Find ("BTN_STORE").guiTexture;
        SetToScaleController (BTN_STORE);
        
        TEX_VEHICLE_1 = GameObject.Find ("TEX_VEHICLE_1").guiTexture;
        SetToScaleController (TEX_VEHICLE_1);
        TEX_VEHICLE_1_GRAPH = GameObject.Find ("TEX_VEHICLE_1_GRAPH").guiTexture;
        SetToScaleController (TEX_VEHICLE_1_GRAPH);
        
        TEX_VEHICLE_2 = GameObject.Find ("TEX_VEHICLE_2").guiTexture;
        SetToScaleController (TEX_VEHICLE_2);
        TEX_VEHICLE_2_GRAPH = GameObject.Find ("TEX_VEHICLE_2_GRAPH").guiTexture;
        SetToScaleController (TEX_VEHICLE_2_GRAPH);
        
        TEX_VEHICLE_3 = GameObject.Find ("TEX_VEHICLE_3").guiTexture;
        SetToScaleController (TEX_VEHICLE_3);
        TEX_VEHICLE_3_GRAPH = GameObject.Find ("TEX_VEHICLE_3_GRAPH").guiTexture;
        SetToScaleController (TEX_VEHICLE_3_GRAPH);
        
        TEX_VEHICLE_4 = GameObject.Find ("TEX_VEHICLE_4").guiTexture;
        SetToScaleController (TEX_VEHICLE_4);
        TEX_VEHICLE_4_GRAPH = GameObject.Find ("TEX_VEHICLE_4_GRAPH").guiTexture;
        SetToScaleController (TEX_VEHICLE_4_GRAPH);
        
        TEX_VEHICLE_5 = GameObject.Find ("TEX_VEHICLE_5").guiTexture;
        SetToScaleController (TEX_VEHICLE_5);
        
        TEX_VEHICLE_5_GRAPH = GameObject.Find ("TEX_VEHICLE_5_GRAPH").guiTexture;
        SetToScaleController (TEX_VEHICLE_5_GRAPH);
        
        TEX_COIN = GameObject.Find ("TEX_COIN").guiTexture;
        SetToScaleController (TEX_COIN);
        
        TEX_VEHICLE_DETAILS = GameObject.Find ("TEX_VEHICLE_DETAILS").guiTexture;
        SetToScaleController (TEX_VEHICLE_DETAILS);
        
        COINS1 = GameObject.Find ("COINS1").guiText;
        // Font sizes scale with screen width. For example, on a 1280-pixel-wide screen 0.030 ×
        // 1280 = 38.4, which rounds to 38.
        COINS1.fontSize = Mathf.RoundToInt (0.030f * Screen.width);
        
        VEHICLE_NAME = GameObject.Find ("VEHICLE_NAME").guiText;
        VEHICLE_NAME.fontSize = Mathf.RoundToInt (0.035f * Screen.width);
        
        TEXT_YOURS_COINS = GameObject.Find ("TEXT_YOURS_COINS").guiText;
        TEXT_YOURS_COINS.fontSize = Mathf.RoundToInt (0.030f * Screen.width);
        // These are hidden only after their lookups, because GameObject.Find cannot locate objects
        // that are already inactive.
        TEX_LOADING.gameObject.SetActive (false);
        TEX_LOCKED.gameObject.SetActive (false);
        
        // Tints the skybox material assigned in RenderSettings for this screen.
        RenderSettings.skybox.SetColor ("_Tint", new Color (0.341f, 0.38f, 0.427f, 0.501f));
        
        
        // GetInt returns 0 for a missing key, so the first visit counts as 1. RequestToBuyAllGuns
        // writes the new value back, so the count grows by one per Start.
        VehicleSelectionIndex = PlayerPrefs.GetInt ("VehicleSelectionIndex");
        VehicleSelectionIndex++;
        
        RequestToBuyAllGuns (VehicleSelectionIndex);
    }
    
    void SetToScaleController(GUITexture guiObject){
        // Replaces the inset with a rectangle from ScaleController.scaledRect, built from a zero
        // origin and the texture's current inset width and height. The offset is therefore reset
        // on each call.
        guiObject.pixelInset = ScaleController.scaledRect (0f, 0f, guiObject.gameObject.guiTexture.pixelInset.width, guiObject.gameObject.guiTexture.pixelInset.height);
    }
    
    public void SetToAudioListener(){
        // Volume is 0 while GameManager reports sound paused, and the looping menu music starts
        // only when it is not paused.
        AudioListener.volume = GameManager.SharedInstance.isSoundPause ? 0 : 1;
        if(!GameManager.SharedInstance.isSoundPause){
            SoundManager.playSound (SOUND_CLIP.MENU_BG, GameManager.SharedInstance.BGSoundTransform, 0.5f, true);
        }
    }
    
    /// <summary>
    /// Moves each control to its on-screen position with staggered delays, so they arrive one after
    /// another. For a GUITexture the transform position is in viewport units, which is why the
    /// targets fall between 0 and 1.
    /// </summary>
    void SetToiTweenEffect(){                                                                                                        // iTween Things
        //BTN_LEFT
        iTween.MoveTo (BTN_LEFT.gameObject, iTween.Hash ("x", 0.2, "time", 0.5, "delay", 0.5, "volume", 1.0, "easeType", "easeOutExpo"));

        //BTN_RIGHT
        iTween.MoveTo (BTN_RIGHT.gameObject, iTween.Hash ("x", 0.73, "time", 0.5, "delay", 0.7, "volume", 1.0, "easeType", "easeOutExpo"));

        ///PLAY
        iTween.MoveTo (BTN_PLAY.gameObject, iTween.Hash ("y", 0.04, "time", 0.5, "delay", 0.9, "volume", 1.0));
        
        //BTN_MORE_GAME
        iTween.MoveTo (BTN_MORE_GAME.gameObject, iTween.Hash ("y", 0.02, "time", 0.5, "delay", 1.1, "volume", 1.0, "easeType", "easeOutExpo"));
        
        //BTN_HOME
        iTween.MoveTo (BTN_HOME.gameObject, iTween.Hash ("y", 0.02, "time", 0.5, "delay", 1.3, "volume", 1.0, "easeType", "easeOutExpo"));


        //BTN_Store
        iTween.MoveTo (BTN_STORE.gameObject, iTween.Hash ("x", 0.75, "time", 0.5, "delay", 0.8, "volume", 1.0));
        
        //		TEX_UPGRADE
        iTween.MoveTo (TEX_UPGRADE.gameObject, iTween.Hash ("y", 0.85, "time", 0.5, "delay", 0.5, "volume", 1.0, "easeType", "easeOutExpo"));
        iTween.MoveTo (VEHICLE_NAME.gameObject, iTween.Hash ("y", 0.78, "time", 0.5, "delay", 0.3, "volume", 1.0, "easeType", "easeOutExpo"));
        iTween.MoveTo (BTN_BUY.gameObject, iTween.Hash ("x", 0.415, "time", 0.5, "delay", 0.3, "volume", 1.0, "easeType", "easeOutExpo"));
        iTween.MoveTo (UNLOCK_ALL_VEHICLES.gameObject, iTween.Hash ("x", 0.04, "time", 0.5, "delay", 0.3, "volume", 1.0, "easeType", "easeOutExpo"));
        
        // Starts with only the first vehicle's graph shown, the same state retrunCoinsValue sets
        // for vehicle 1.
        TEX_VEHICLE_1_GRAPH.gameObject.SetActive (true);
        TEX_VEHICLE_2_GRAPH.gameObject.SetActive (false);
        TEX_VEHICLE_3_GRAPH.gameObject.SetActive (false);
        TEX_VEHICLE_4_GRAPH.gameObject.SetActive (false);
        TEX_VEHICLE_5_GRAPH.gameObject.SetActive (false);
        
        //GRAPHS
        iTween.MoveTo (TEX_VEHICLE_1_GRAPH.gameObject, iTween.Hash ("x", 0.85, "time", 0.5, "delay", 0.5, "volume", 1.0, "easeType", "easeOutExpo"));
        iTween.MoveTo (TEX_VEHICLE_DETAILS.gameObject, iTween.Hash ("x", 0.72, "time", 0.5, "delay", 0.5, "volume", 1.0, "easeType", "easeOutExpo"));
        iTween.MoveTo (TEX_COIN_SELF.gameObject, iTween.Hash ("x", 0.72, "time", 0.5, "delay", 0.5, "volume", 1.0, "easeType", "easeOutExpo"));
        iTween.MoveTo (TEXT_YOURS_COINS.gameObject, iTween.Hash ("x", 0.84, "time", 0.5, "delay", 0.6, "volume", 1.0, "easeType", "easeOutExpo"));
        
        // The coin icon stays hidden until retrunCoinsValue shows a vehicle with a price.
        TEX_COIN.gameObject.SetActive (false);
        
    }
    
    
    void Update ()
    {
        // GetMouseButtonDown is true only in the frame the press begins, so one tap produces one
        // TapControl call.
        if (Input.GetMouseButtonDown (0)) {
            TapControl (Input.mousePosition);
        }       
        // Refreshed every frame, so a purchase made in checkForCarUnlock shows in the coin total
        // at once.
        TEXT_YOURS_COINS.text = GameManager.SharedInstance.TotalCoins.ToString ();
    }
    
    /// <summary>
    /// Sets price, name, graph and lock display from
    /// SelectedVehicle.SharedInstance.selectedVehicleNo. A number outside 1 to 5 matches no case,
    /// but the code after the switch still runs with the previous Coinsvalue and vehicleName.
    /// Example: vehicle 3 with "Car3" at 0 gives price 90000, shows the lock, drops Play and raises
    /// Buy.
    /// </summary>
    public void retrunCoinsValue ()
    {
        switch (SelectedVehicle.SharedInstance.selectedVehicleNo) {
        case 1:
            
            Coinsvalue = 0;
            vehicleName = "Devil's Dodge";
            TEX_VEHICLE_1_GRAPH.gameObject.SetActive (true);
            TEX_VEHICLE_2_GRAPH.gameObject.SetActive (false);
            TEX_VEHICLE_3_GRAPH.gameObject.SetActive (false);
            TEX_VEHICLE_4_GRAPH.gameObject.SetActive (false);
            TEX_VEHICLE_5_GRAPH.gameObject.SetActive (false);
            
                        
            TEX_COIN.gameObject.SetActive (false);
            TEX_LOCKED.gameObject.SetActive (false);
            
            // Vehicle 1 needs no purchase. A y of -1 sends Buy below the screen, and 0.04 returns
            // Play to the height used in SetToiTweenEffect.
            iTween.MoveTo (BTN_BUY.gameObject, iTween.Hash ("y", -1, "time", 0.5, "delay", 0.1, "volume", 1.0));
            iTween.MoveTo (BTN_PLAY.gameObject, iTween.Hash ("y", 0.04, "time", 0.5, "delay", 0.1, "volume", 1.0));
            
            
            
            
                                        
            break;
            
        case 2:
            
            Coinsvalue = 30000;
            vehicleName = "Bone Shaker";
            
            TEX_COIN.gameObject.SetActive (true);
            
            iTween.MoveTo (COINS1.gameObject, iTween.Hash ("y", 0.195, "time", 0.5, "delay", 0.3, "volume", 1.0, "easeType", "easeOutExpo"));
            
            TEX_VEHICLE_1_GRAPH.gameObject.SetActive (false);
            TEX_VEHICLE_2_GRAPH.gameObject.SetActive (true);
            TEX_VEHICLE_3_GRAPH.gameObject.SetActive (false);
            TEX_VEHICLE_4_GRAPH.gameObject.SetActive (false);
            TEX_VEHICLE_5_GRAPH.gameObject.SetActive (false);
            
            // A vehicle never bought has no "Car2" key, and GetInt returns 0, so it shows as
            // locked. Only checkForCarUnlock sets the key to 1.
            if(PlayerPrefs.GetInt("Car2")==0)
            {
                TEX_LOCKED.gameObject.SetActive (true);
                iTween.MoveTo (BTN_PLAY.gameObject, iTween.Hash ("y", -1, "time", 0.5, "delay", 0.1, "volume", 1.0));
                iTween.MoveTo (BTN_BUY.gameObject, iTween.Hash ("y", 0.04, "time", 0.5, "delay", 0.1, "volume", 1.0));
                
            }
            else {
                
                TEX_LOCKED.gameObject.SetActive (false);
                iTween.MoveTo (BTN_BUY.gameObject, iTween.Hash ("y", -1, "time", 0.5, "delay", 0.1, "volume", 1.0));
                iTween.MoveTo (BTN_PLAY.gameObject, iTween.Hash ("y", 0.04, "time", 0.5, "delay", 0.1, "volume", 1.0));
            }
            
            break;
            
        case 3:
            
            Coinsvalue = 90000;
            vehicleName = "Black Stallion";
            
            
            TEX_VEHICLE_1_GRAPH.gameObject.SetActive (false);
            TEX_VEHICLE_2_GRAPH.gameObject.SetActive (false);
            TEX_VEHICLE_3_GRAPH.gameObject.SetActive (true);
            TEX_VEHICLE_4_GRAPH.gameObject.SetActive (false);
            TEX_VEHICLE_5_GRAPH.gameObject.SetActive (false);
            
            iTween.MoveTo (COINS1.gameObject, iTween.Hash ("y", 0.195, "time", 0.5, "delay", 1.3, "volume", 1.0, "easeType", "easeOutExpo"));
            
            if(PlayerPrefs.GetInt("Car3")==0)
            {
                TEX_LOCKED.gameObject.SetActive (true);
                iTween.MoveTo (BTN_PLAY.gameObject, iTween.Hash ("y", -1, "time", 0.5, "delay", 0.1, "volume", 1.0));
                iTween.MoveTo (BTN_BUY.gameObject, iTween.Hash ("y", 0.04, "time", 0.5, "delay", 0.1, "volume", 1.0));
                
            }
            else {
                
                TEX_LOCKED.gameObject.SetActive (false);
                iTween.MoveTo (BTN_BUY.gameObject, iTween.Hash ("y", -1, "time", 0.5, "delay", 0.1, "volume", 1.0));
                iTween.MoveTo (BTN_PLAY.gameObject, iTween.Hash ("y", 0.04, "time", 0.5, "delay", 0.1, "volume", 1.0));
            }
            
            break;
            
        case 4:
            
            Coinsvalue = 240000;
            vehicleName = "Ground Pounder";
            
            
            TEX_VEHICLE_1_GRAPH.gameObject.SetActive (false);
            TEX_VEHICLE_2_GRAPH.gameObject.SetActive (false);
            TEX_VEHICLE_3_GRAPH.gameObject.SetActive (false);
            TEX_VEHICLE_4_GRAPH.gameObject.SetActive (true);
            TEX_VEHICLE_5_GRAPH.gameObject.SetActive (false);
              
            iTween.MoveTo (COINS1.gameObject, iTween.Hash ("y", 0.195, "time", 0.5, "delay", 1.3, "volume", 1.0, "easeType", "easeOutExpo"));
            
            if(PlayerPrefs.GetInt("Car4")==0)
            {
                TEX_LOCKED.gameObject.SetActive (true);
                iTween.MoveTo (BTN_PLAY.gameObject, iTween.Hash ("y", -1, "time", 0.5, "delay", 0.1, "volume", 1.0));
                iTween.MoveTo (BTN_BUY.gameObject, iTween.Hash ("y", 0.04, "time", 0.5, "delay", 0.1, "volume", 1.0));
                
            }
            else {
                
                TEX_LOCKED.gameObject.SetActive (false);
                iTween.MoveTo (BTN_BUY.gameObject, iTween.Hash ("y", -1, "time", 0.5, "delay", 0.1, "volume", 1.0));
                iTween.MoveTo (BTN_PLAY.gameObject, iTween.Hash ("y", 0.04, "time", 0.5, "delay", 0.1, "volume", 1.0));
            }
            
            break;
            
        case 5:
            
            Coinsvalue = 450000;
            vehicleName = "Excaliber Cruiser";
            
            iTween.MoveTo (COINS1.gameObject, iTween.Hash ("y", 0.195, "time", 0.5, "delay", 1.3, "volume", 1.0, "easeType", "easeOutExpo"));
            
            TEX_VEHICLE_1_GRAPH.gameObject.SetActive (false);
            TEX_VEHICLE_2_GRAPH.gameObject.SetActive (false);
            TEX_VEHICLE_3_GRAPH.gameObject.SetActive (false);
            TEX_VEHICLE_4_GRAPH.gameObject.SetActive (false);
            TEX_VEHICLE_5_GRAPH.gameObject.SetActive (true);
            
            if(PlayerPrefs.GetInt("Car5")==0)
            {
                TEX_LOCKED.gameObject.SetActive (true);
                iTween.MoveTo (BTN_PLAY.gameObject, iTween.Hash ("y", -1, "time", 0.5, "delay", 0.1, "volume", 1.0));
                iTween.MoveTo (BTN_BUY.gameObject, iTween.Hash ("y", 0.04, "time", 0.5, "delay", 0.1, "volume", 1.0));
                
            }
            else {
                
                TEX_LOCKED.gameObject.SetActive (false);
                iTween.MoveTo (BTN_BUY.gameObject, iTween.Hash ("y", -1, "time", 0.5, "delay", 0.1, "volume", 1.0));
                iTween.MoveTo (BTN_PLAY.gameObject, iTween.Hash ("y", 0.04, "time", 0.5, "delay", 0.1, "volume", 1.0));
            }
            
            break;
            
        }
        // The free vehicle shows no price, and its coin icon slides down to y -2, off screen.
        // Every other vehicle shows its price, for example 30000 for vehicle 2, with the icon
        // raised to 0.16.
        if (SelectedVehicle.SharedInstance.selectedVehicleNo == 1) {
            COINS1.text = string.Empty;
            iTween.MoveTo (TEX_COIN.gameObject, iTween.Hash ("y", -2, "time", 0.5, "delay", 0.5, "volume", 1.0, "easeType", "easeOutExpo"));
        } else {
            COINS1.text = Coinsvalue.ToString ();
            TEX_COIN.gameObject.SetActive (true);
            iTween.MoveTo (TEX_COIN.gameObject, iTween.Hash ("y", 0.16, "time", 0.5, "delay", 0.5, "volume", 1.0, "easeType", "easeOutExpo"));
        }
            
        VEHICLE_NAME.text = vehicleName;
    }
    
    /// <summary>
    /// Each button rectangle is tested separately rather than with else-if, so a point inside two
    /// overlapping rectangles fires both. GetScreenRect and Input.mousePosition both use screen
    /// pixels with the origin at the bottom left.
    /// </summary>
    void TapControl (Vector2 mPosition){
        
        if(BTN_HOME.GetScreenRect().Contains(mPosition)){
            SoundManager.playSound (SOUND_CLIP.BUTTON_CLICK, transform, 1);
            GameManager.SharedInstance.SetToActiveButton (BTN_HOME.gameObject, "MainMenu",0);
        }
        if(BTN_MORE_GAME.GetScreenRect().Contains(mPosition)){
            SoundManager.playSound (SOUND_CLIP.BUTTON_CLICK, transform, 1);
            GameConfigs2015.moreGames();
        }
        
        if(BTN_PLAY.GetScreenRect().Contains(mPosition)){
            // Records InGame as the scene to follow, then hands "Loading" to SetToActiveButton and
            // saves the chosen vehicle number under "InGameVehicleId".
            GameManager.SharedInstance.NextScene = "InGame";
            SoundManager.playSound (SOUND_CLIP.BUTTON_CLICK, transform, 1);
            GameManager.SharedInstance.SetToActiveButton(BTN_PLAY.gameObject, "Loading",0);
            InGameVehicleId=SelectedVehicle.SharedInstance.selectedVehicleNo;
            PlayerPrefs.SetInt("InGameVehicleId",InGameVehicleId);
        }
        
        
        //BTN_BUY
        if(BTN_BUY.GetScreenRect().Contains(mPosition)){
            SoundManager.playSound (SOUND_CLIP.BUTTON_CLICK, transform, 1);
            // The purchase result depends on the vehicle currently selected in SelectedVehicle,
            // not on anything passed from the tap.
            checkForCarUnlock();
            
            
        }
        if(BTN_STORE.GetScreenRect().Contains(mPosition)){
            SoundManager.playSound (SOUND_CLIP.BUTTON_CLICK, transform, 1);
            GameManager.SharedInstance.SetToActiveButton(BTN_STORE.gameObject, "Store",0);
        }
        if(UNLOCK_ALL_VEHICLES.GetScreenRect().Contains(mPosition)){
            Debug.Log("UNLOCK_ALL_VEHICLES ");
            // Starts the same purchase as the YES answer in OnDialogClose, using entry 6 of the
            // SKU list.
            GoogleIAB.purchaseProduct (OBMENOInApps.Instance.allSkus [6]);
            
        }
    }
    
    
    
    /// <summary>
    /// Buys the selected vehicle with coins when the balance covers its price. Example: 100000
    /// coins and vehicle 3 leave 10000, which is saved at once. "Car3" becomes 1, the lock is
    /// hidden, and after 0.9 s Buy leaves while Play arrives. With too few coins, "Store" is passed
    /// to SetToActiveButton instead. Vehicle 1 and other numbers fall to the default case and
    /// change nothing.
    /// </summary>
    public void checkForCarUnlock ()
    {
        switch (SelectedVehicle.SharedInstance.selectedVehicleNo)
        {
        case 2:
            if (GameManager.SharedInstance.TotalCoins >= 30000) {
                GameManager.SharedInstance.TotalCoins = GameManager.SharedInstance.TotalCoins - 30000;
                // The new balance is written straight to PlayerPrefs, so the spend persists even
                // if the scene is left before anything else saves.
                PlayerPrefs.SetInt ("TotalCoins", GameManager.SharedInstance.TotalCoins);
                
                iTween.MoveTo (BTN_BUY.gameObject, iTween.Hash ("y", -1, "time", 0.5, "delay", 0.9, "volume", 1.0));
                iTween.MoveTo (BTN_PLAY.gameObject, iTween.Hash ("y", 0.04, "time", 0.5, "delay", 0.9, "volume", 1.0));
                
                TEX_LOCKED.gameObject.SetActive (false);
                PlayerPrefs.SetInt ("Car2", 1);
            } else {
                GameManager.SharedInstance.SetToActiveButton (BTN_BUY.gameObject, "Store",0);
            }
            
            Debug.Log ("SelectedVehicle.SharedInstance.selectedVehicleNo >>" + SelectedVehicle.SharedInstance.selectedVehicleNo);
            
            break;
        case 3:
            Debug.Log ("cOins >>" + GameManager.SharedInstance.TotalCoins);
            if (GameManager.SharedInstance.TotalCoins >= 90000) {
                GameManager.SharedInstance.TotalCoins = GameManager.SharedInstance.TotalCoins - 90000;
                PlayerPrefs.SetInt ("TotalCoins", GameManager.SharedInstance.TotalCoins);
                iTween.MoveTo (BTN_BUY.gameObject, iTween.Hash ("y", -1, "time", 0.5, "delay", 0.9, "volume", 1.0));
                iTween.MoveTo (BTN_PLAY.gameObject, iTween.Hash ("y", 0.04, "time", 0.5, "delay", 0.9, "volume", 1.0));
                
                TEX_LOCKED.gameObject.SetActive (false);
                PlayerPrefs.SetInt ("Car3", 1);
            } else {
                GameManager.SharedInstance.SetToActiveButton (BTN_BUY.gameObject, "Store",0);
            }
            
            break;
        case 4:
            if (GameManager.SharedInstance.TotalCoins >= 240000) {
                GameManager.SharedInstance.TotalCoins = GameManager.SharedInstance.TotalCoins - 240000;
                PlayerPrefs.SetInt ("TotalCoins", GameManager.SharedInstance.TotalCoins);
                iTween.MoveTo (BTN_BUY.gameObject, iTween.Hash ("y", -1, "time", 0.5, "delay", 0.9, "volume", 1.0));
                iTween.MoveTo (BTN_PLAY.gameObject, iTween.Hash ("y", 0.04, "time", 0.5, "delay", 0.9, "volume", 1.0));
                GameManager.SharedInstance.is3rdVehicleUnlock = true;
                TEX_LOCKED.gameObject.SetActive (false);
                PlayerPrefs.SetInt ("Car4", 1);
            } else {
                GameManager.SharedInstance.SetToActiveButton (BTN_BUY.gameObject, "Store",0);
            }
            break;
        case 5:
            if (GameManager.SharedInstance.TotalCoins >= 450000) {
                GameManager.SharedInstance.TotalCoins = GameManager.SharedInstance.TotalCoins - 450000;
                PlayerPrefs.SetInt ("TotalCoins", GameManager.SharedInstance.TotalCoins);
                iTween.MoveTo (BTN_BUY.gameObject, iTween.Hash ("y", -1, "time", 0.5, "delay", 0.9, "volume", 1.0));
                iTween.MoveTo (BTN_PLAY.gameObject, iTween.Hash ("y", 0.04, "time", 0.5, "delay", 0.9, "volume", 1.0));
                GameManager.SharedInstance.is5thVehicleUnlock = true;
                
                TEX_LOCKED.gameObject.SetActive (false);
                PlayerPrefs.SetInt ("Car5", 1);
            } else {
                GameManager.SharedInstance.SetToActiveButton (BTN_BUY.gameObject, "Store",0);
            }
            break;
        default:
            break;
        }
    }
    
    
    //IAP
    void RequestToBuyAllGuns(int _vSelectionIndex) {
        
        // Saves the incremented counter so the next Start continues from it.
        PlayerPrefs.SetInt("VehicleSelectionIndex",_vSelectionIndex);
        
        // The dialog appears only when the count is a multiple of 3, which means the third, sixth
        // and ninth visits.
        if(_vSelectionIndex % 3 == 0) {
            MobileNativeDialog dlg = new MobileNativeDialog("Unlock All VEHICLES", "Do you want to Unlock All VEHICLES?");
            // The answer arrives later through OnDialogClose rather than being returned here.
            dlg.OnComplete += OnDialogClose;
        }
    }
    
    
    /// <summary>
    /// YES starts the unlock-all purchase with the same SKU entry as the on-screen button. NO only
    /// logs, and any other result is ignored.
    /// </summary>
    void OnDialogClose(MNDialogResult result) {
        switch(result) {
        case MNDialogResult.YES:
            Debug.Log("Yes button pressed");
            
            GoogleIAB.purchaseProduct (OBMENOInApps.Instance.allSkus [6]);
            
            break;
            
        case MNDialogResult.NO:
            Debug.Log("No button pressed");
            break;
        }
    }
    
}
