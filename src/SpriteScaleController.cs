/*
 * Sets this object's local scale so its sprite spans the main orthographic camera's view
 * horizontally, vertically or both. It runs once, at the end of the first frame; later screen or
 * camera changes are not followed.
 */
using System.Collections;
using UnityEngine;


public class SpriteScaleController : MonoBehaviour 
{
	public enum Stretch:int {Horizontal,Vertical,Both};
	
	private SpriteRenderer sprite;
	private Transform _thisTransform;
	
	public Stretch stretchDirection = Stretch.Both;
	private Vector2 offset = new Vector2(0,0);
	
	void Start () 
	{	
		_thisTransform = transform;

		sprite = GetComponent<SpriteRenderer>();
		
		StartCoroutine("stretch");
	}
	IEnumerator stretch()
	{	
		yield return new WaitForEndOfFrame();
		scale();
	}
	
	void scale()
	{	
	float height = Camera.main.orthographicSize * 2f;
	    // Orthographic size 5 gives height 10; at 1920x1080 the width is 10/1080*1920 ≈ 17.78, so
	    // a sprite 8.89 units wide gets x scale 2.
	    float width = height / Screen.height * Screen.width;
		float stretchx = width / sprite.sprite.bounds.size.x;
		stretchx+= offset.x;
		float stretchy = height / sprite.sprite.bounds.size.y;
		stretchy+= offset.y;
		
		switch(stretchDirection)
		{
		case Stretch.Horizontal:
			_thisTransform.localScale = new Vector3(stretchx, _thisTransform.localScale.y, _thisTransform.localScale.z);
			break;
		case Stretch.Vertical:
			_thisTransform.localScale = new Vector3(_thisTransform.localScale.x, stretchy, _thisTransform.localScale.z);				
			break;
		case Stretch.Both:
			_thisTransform.localScale = new Vector3(stretchx, stretchy, _thisTransform.localScale.z);
			break;
		default:break;
		}
	}
}
