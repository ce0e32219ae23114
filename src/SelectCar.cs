/*
 * Runs a vehicle picker screen. Start sizes the Back and Store GUITexture buttons to the screen
 * and tweens them and the title in. Taps on the world objects nxt and prev, or on the OnGUI
 * arrows, slide the Bikes row by increase units and track its position in the static clickCount.
 * Tapping Back or Store plays a press animation whose completion loads the NewMenu or Store scene.
 */
using UnityEngine;

public class SelectCar : MonoBehaviour {
	
	/// <summary>
	/// Static, so the position survives scene reloads; the nxt branch resets it to 1 whenever Bikes
	/// sits at x 0.
	/// </summary>
	public static int clickCount=0;
	
	// Get Buttons
	GUITexture Btn_Back, Title_Upgrade, Store;
	
	//Required Variables
	public GameObject Bikes;
	float xval,xdashval,ydashval,zval;
	int[] numbers = new int[]{1000, 2000, 3000,4000,5000,6000,7000,8000,9000,10000,12000,15000,20000};
	float[] num = new float[4];
	
	public string selectedCar;
	int totalBikes = 5;
	
	//Raycsting variable
	RaycastHit hit = new RaycastHit();
	Ray ray = new Ray();
	
	private Vector3 _lvlcomtxtpos = new Vector3(0.01f,0.01f,1);
	private Vector3 startBtnpos = new Vector3(0.78f,0.06f,1);
	private Vector3 _StorePos = new Vector3(0.79f,0.01f,1);
	public GUIStyle prev, next;
	
	int increase = 30;
	
	// Use this for initialization
	void Start () {
		 
		Title_Upgrade = GameObject.Find("Title_Upgrade").guiTexture;
		Title_Upgrade.pixelInset = ScaleController.scaledRect(0,0,Title_Upgrade.gameObject.guiTexture.pixelInset.width,Title_Upgrade.gameObject.guiTexture.pixelInset.height);
		
		Btn_Back = GameObject.Find("Btn_Back").guiTexture;
		buttoncalculations(Btn_Back.gameObject.guiTexture.pixelInset.width,Btn_Back.gameObject.guiTexture.pixelInset.height,1280f,480);
		Btn_Back.pixelInset = new Rect(0,0,(Screen.width)/ydashval,(Screen.width)/zval);
		
		Store = GameObject.Find("Store").guiTexture;
		buttoncalculations(Store.gameObject.guiTexture.pixelInset.width,Store.gameObject.guiTexture.pixelInset.height,1280f,480);
		Store.pixelInset = new Rect(0,0,(Screen.width)/ydashval,(Screen.width)/zval);
		
		
		
		// GUITexture positions are viewport fractions, so Store ends near the bottom right and
		// Back near the left edge.
		iTween.MoveTo(Store.gameObject, iTween.Hash("x",_StorePos.x,"y",_StorePos.y,"time", 0.7,
												"delay", 0.7, "volume", 1.0, "easetype", "easeOutElastic"));
		
		iTween.MoveTo(Btn_Back.gameObject, iTween.Hash("x",_lvlcomtxtpos.x, "time", 0.7,
												"delay", 0.7, "volume", 1.0, "easetype", "easeOutElastic"));
		
		iTween.FadeTo(Title_Upgrade.gameObject, iTween.Hash("alpha", 1, "time", 0.3, "delay", 0.2, "easetype","easeOutQuint"));
		iTween.ScaleTo(Title_Upgrade.gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.2, "delay", 0.2, "volume", 2.0, "easetype","easeOutQuint"));
}
	
	int currentIndex;
	string loadLevelName;
	// Update is called once per frame
	void Update () {
		
		if (Input.GetMouseButtonDown(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				
			if (Physics.Raycast(ray, out hit))
			{
				// This raycast path allows forward steps while clickCount is below 5, whereas the
				// OnGUI right arrow stops at totalBikes-1.
				if(hit.transform.name == "nxt")
				{
					if(clickCount < 5)
					{				
						clickCount++;
						// At x 0 the row shows its first item, so the count is forced to 1
						// whatever it held before.
						if(Bikes.transform.position.x == 0)
						{
							clickCount =1;
						}
						iTween.MoveTo(Bikes, iTween.Hash("x", Bikes.transform.position.x - increase, "time", 0.1));
					}
				}
				
				if(hit.transform.name == "prev")
				{
						if(Bikes.transform.position.x != 0)
						{
							clickCount--;
								// Below 1 the target is 0 * increase, which puts Bikes back at x 0
								// instead of taking a relative step.
								if(clickCount < 1)
								{
									iTween.MoveTo(Bikes, iTween.Hash("x", (clickCount)*increase, "time", 0.1));
								}
								else
								{
						iTween.MoveTo(Bikes, iTween.Hash("x", Bikes.transform.position.x + increase, "time", 0.1));
								}
						}
				}
			}
		}
		
		// Runs on the same click as the raycast, so the tap is also tested against the Back and
		// Store rects.
		if(Input.GetMouseButtonDown(0))
		{
			MovementControl(Input.mousePosition);
		}
		
	}
	
	private void MovementControl(Vector2 position)
	{
		if(Btn_Back.GetScreenRect().Contains(position))
		{
			SetToActiveButton(Btn_Back.gameObject,"NewMenu", 0);
		}
		
		if(Store.GetScreenRect().Contains(position))
		{
			SetToActiveButton(Store.gameObject,"Store", 0);
		}
	}
	
	/// <summary>
	/// The scene name and index are kept in fields because RequestToLoadLevel reads them later and
	/// the onComplete call passes no parameters. The shrink and restore tweens run back to back, so
	/// the load starts about 0.3 s after the tap.
	/// </summary>
	private void SetToActiveButton(GameObject gObject, string loadLevel, int cIndex)
	{
		loadLevelName = loadLevel;
		currentIndex = cIndex;
		
		iTween.ScaleTo(gObject.gameObject, iTween.Hash("x",-0.02, "y", -0.02, "time", 0.1, "delay", 0.1, "easetype","easeInOutQuart"));
		iTween.ScaleTo(gObject.gameObject, iTween.Hash("x",0,"y",0,"time", 0.1, "delay", 0.2, "easetype",
		"easeInOutQuart", "onComplete", "RequestToLoadLevel", "onCompleteTarget", gameObject));	
	}
	
	private void RequestToLoadLevel()
	{
		// Only index 0 loads a scene; 1 does nothing.
		switch(currentIndex)
		{
			case 0:
				Application.LoadLevel(loadLevelName);
			break;
			
			case 1:
			break;
		}
	}

	void xfun(float buttonwidth,float buttonheight)
	{
		xval = buttonwidth/buttonheight;
	}
	
	void xdashfun(float buttonwidth,float pageres,float minscreen)
	{
		xdashval = (buttonwidth*minscreen)/pageres;
	}
	
	void ydashfun(float minscreen,float xdashval)
	{
		ydashval = minscreen/xdashval;
	}
	
	void zfun()
	{
		zval = xval*ydashval;
	}
	
	/// <summary>
	/// With pageres 1280, minscreen cancels out and the inset becomes Screen.width*w/1280 by
	/// Screen.width*h/1280. For a 200x100 button on a 640-wide screen: xval 2, xdashval 75,
	/// ydashval 6.4, zval 12.8, which gives 100x50.
	/// </summary>
	void buttoncalculations(float buttonwidth,float buttonheight,float pageres,float minscreen)
	{
		xfun(buttonwidth,buttonheight);
		xdashfun(buttonwidth,pageres,minscreen);
		ydashfun(minscreen,xdashval);
		zfun();
	}	
	void OnGUI()
	{
		
		
		// Right
		if(clickCount < totalBikes-1)
		if(GUI.Button(new Rect(Screen.width/1.15f,Screen.height/2.3f,Screen.width/12,Screen.width/12),
					string.Empty, next))
		{
			// This arrow is drawn only while clickCount is below totalBikes-1, which allows four
			// forward steps.
			clickCount++;
			if(Bikes.transform.position.x == 0)
			{
				clickCount =1;
			}
			iTween.MoveTo(Bikes, iTween.Hash("x", Bikes.transform.position.x - increase, "time", 0.1));
		}
		
		// Left
		if(clickCount > 0)
		if(GUI.Button(new Rect(Screen.width/24.2f,Screen.height/2.3f,Screen.width/12,Screen.width/12),
					"\t", prev))
		{	
				// Unlike the prev raycast branch, this always moves by +increase and never snaps
				// to x 0.
				if(Bikes.transform.position.x != 0)
				{
					clickCount--;
					iTween.MoveTo(Bikes, iTween.Hash("x", Bikes.transform.position.x + increase, "time", 0.1));
				}
		}
	}
}
