/*
 * Draws one store item's image and buy button with immediate-mode GUI, shifted by the transform's
 * x position, and sends a purchase to the store controller only when press and release were under
 * 11 pixels apart, so a swipe across the button buys nothing.
 */
using UnityEngine;

public class SwipeGUIManager : MonoBehaviour {
	
	Transform mytransform;
	
	int index;
	float alpha;
	Vector3 firstTouch,secTouch;
	float diffTouch;
	
	bool isDirectTouch;
	int levelIndex;
	
	int  NumOfChapter=1;
	// Use this for initialization
	void Start () {
		
		mytransform = transform;
		// The object's name must parse as an integer; it indexes StoreImages and the selection.
		index = int.Parse(mytransform.name);
	}
	
	void OnGUI()
	{
		GUI.depth =5;
		// Skips drawing when the item is scrolled well off either side.
		if(mytransform.localPosition.x <= -1150 || mytransform.localPosition.x > 1150)
		{
			return;
		}
		
		if(Input.GetMouseButtonDown(0) )
		{
			firstTouch = Input.mousePosition;
		}
		
		if(Input.GetMouseButtonUp(0) )
		{
			secTouch = Input.mousePosition;
			diffTouch = Vector3.Distance(secTouch,firstTouch);
			
			if(diffTouch <11)
			{
				isDirectTouch = true;
			}
			else
			{
				isDirectTouch = false; 
			}
		}
		
		
		GUI.BeginGroup(ScaleController.scaledRect(132,170,995,800));
		
		GUI.BeginGroup(ScaleController.scaledRect(mytransform.position.x,0,1280,800));
		Rect rect1=new Rect(-20,85,394,326);
		GUI.DrawTexture(ScaleController.scaledRect(rect1),SwipeManager.Instance.StoreImages[index]);
		if(GUI.Button(ScaleController.scaledRect(109,357,138,55),"", SwipeManager.Instance.BuyBtnStyle))
		{
			if(isDirectTouch)
			{
				SwipeManager.Instance.selectedIndex=index;
				StoreUIController.SharedInstance.GivingCoinsValue(index);
			}
			
		}
		if(IslevelUnLock())
		{
		}
		if(index==SwipeManager.Instance.selectedIndex)
		{
		}
		GUI.EndGroup();
		GUI.EndGroup();
		
		GUI.enabled=true;
	}
	
	bool IslevelUnLock()
	{
		if(LevelController.SharedInstance.LevelsPurchased == 1)
		{
			return false;
		}
		// True when totalUnlocked is below index+1; for example, index 2 with 2 unlocked gives
		// true.
		if(LevelController.SharedInstance.totalUnlocked < NumOfChapter*index +1)
		{
			return true;
			
		}
		return false;
	}
}
