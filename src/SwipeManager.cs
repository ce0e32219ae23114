using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// SwipeManager for swpping gameobject in plane vice. 
/// Use swipe gui manager to handle Gui Mouse input
/// </summary>
public class SwipeManager : MonoBehaviour 
{
	public Texture2D[] StoreImages;
	
	public float minXPos;
	
	private static SwipeManager _instance = null;
	
	public Transform[] obj = new Transform[0];
	
	public bool isGameObjectSwipe = false;
	
	public float maxXPos = 115;
	
	public  int selectedIndex;
	

	public static SwipeManager Instance
	{
		get
		{
			if (_instance == null)
			{
				// Looked up once, then cached.
				_instance = FindObjectOfType(typeof(SwipeManager)) as SwipeManager;
			}
			return _instance;
		}
		set
		{
			_instance = value;
		}
	}

	/// <summary>
	/// X distance between two level
	/// </summary>
	public float xDist;
	
	/// <summary>
	/// 3 Max value for setting indus width
	/// </summary>
	public int maxValue=3;
	
	public GUIStyle BuyBtnStyle;
	public Rect iRect;
	float swipeSmoothFactor=1.0f;
	// Use this for initialization
	void Start () 
	{
		xDist = maxXPos - minXPos;
		
		SwipeControl.Instance.skipAutoSetup = true;
		
		SwipeControl.Instance.clickEdgeToSwitch = false;
		SwipeControl.Instance.SetMouseRect(ScaleController.scaledRect(0,230,1280,400));//HARDCODED VALUES para adjust the swiping sensitivity..
		
		SwipeControl.Instance.NumberOfLevel = obj.Length;
		
		// obj needs more entries than maxValue, since this difference divides both partWidth and
		// swipeSmoothFactor.
		SwipeControl.Instance.maxValue = SwipeControl.Instance.NumberOfLevel - maxValue ;
		
		SwipeControl.Instance.partWidth = (960 /(SwipeControl.Instance.maxValue));		
		
		SwipeControl.Instance.Setup();
		
		swipeSmoothFactor=1.0f/SwipeControl.Instance.maxValue;
		isbtnShow=true;
	}
	
	bool isbtnShow;
	IEnumerator btnNotVisible()
	{
		 isbtnShow=false;
		 yield return new WaitForSeconds(1);
		 isbtnShow=true;
	}
	
	void Update()
	{
		
		for(int i = 0;i < SwipeControl.Instance.NumberOfLevel;i++)   
		{
			// Card i sits at minXPos + (i - smoothValue) * xDist / (obj.Length - maxValue); with 5
			// cards, maxValue 3, xDist 115 and smoothValue 1, card 2 lands at minXPos + 57.5.
			obj[i].position = new Vector3(minXPos+(i*(xDist* swipeSmoothFactor)) - (SwipeControl.Instance.smoothValue*swipeSmoothFactor*xDist), obj[i].position.y, obj[i].position.z);

			if(!isGameObjectSwipe)
				obj[i].position = new Vector3(obj[i].position.x,(1-Mathf.Clamp(Mathf.Abs(i - SwipeControl.Instance.smoothValue),0,1)),obj[i].position.z);
		}
	}
}
