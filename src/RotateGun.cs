/*
 * Slides this object back and forth along world x between -60 and 60, keeping its y and z; with
 * speed 1, each sweep takes one second.
 */
using UnityEngine;

public class RotateGun : MonoBehaviour
{
	
	public Transform parent;
	public float speed = 1.0f;
	private Vector3 pos1;
	private Vector3 pos2;
	
	void Start () {
		pos1 = new Vector3(-60, transform.position.y, transform.position.z);
		pos2 = new Vector3(60, transform.position.y, transform.position.z);
	}

	void Update()
	{
		transform.position = Vector3.Lerp(new Vector3(-60, transform.position.y, transform.position.z), new Vector3(60, transform.position.y, transform.position.z), Mathf.PingPong(Time.time * speed, 1.0f));
	}
}
