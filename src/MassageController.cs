/*
 * Shows a short pop-up message. Each call to SetToiTwwenEffect puts a random texture from MASSAGE
 * into the TEX_MASSAGE GUI texture, fades it in, grows it from zero scale and fades it out again.
 * The fade-out starts after a 1.2 s delay and lasts 0.5 s. Start must have run first, since it
 * looks the texture up.
 */
using UnityEngine;

public class MassageController : MonoBehaviour {

	private GUITexture TEX_MASSAGE;
	public Texture2D[] MASSAGE;
	
	private static MassageController _instance = null;
	
	public static MassageController SharedInstance {
		get {
			if(_instance == null) {
				// The instance is looked up lazily on first access, so a scene without this
				// component returns null.
				_instance = FindObjectOfType(typeof(MassageController)) as MassageController;
			}
			return _instance;
		}
	}
	// Use this for initialization
	void Start () {
	
		TEX_MASSAGE = GameObject.Find ("TEX_MASSAGE").guiTexture;
		SetToScaleController (TEX_MASSAGE);
	}
	
	void SetToScaleController (GUITexture guiObject){
		guiObject.pixelInset =  ScaleController.scaledRect(0,0,guiObject.gameObject.guiTexture.pixelInset.width,guiObject.gameObject.guiTexture.pixelInset.height);		
	}
	public void SetToiTwwenEffect(){
		// Integer Random.Range excludes its upper bound, so indexes run from 0 to 5 and MASSAGE
		// needs at least six textures.
		TEX_MASSAGE.texture = MASSAGE [Random.Range (0, 6)];
		iTween.FadeTo(TEX_MASSAGE.gameObject, iTween.Hash("alpha", 1.0f, "time", 0.2f,"delay", 0.1f));
		TEX_MASSAGE.gameObject.transform.localPosition = new Vector3(0.41f,0.7f,1);
		// Zero scale hides the message until ScaleTo grows it 0.2 s later.
		TEX_MASSAGE.transform.localScale= new Vector3(0,0,1);		
		iTween.ScaleTo(TEX_MASSAGE.gameObject, iTween.Hash("x",0.12f,"y",0.08f, "time",0.2f, "delay", 0.2f));
		iTween.FadeTo(TEX_MASSAGE.gameObject, iTween.Hash("alpha", 0f, "time", 0.5f,"delay", 1.2f));
	}
	
}
