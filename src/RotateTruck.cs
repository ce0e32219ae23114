using UnityEngine;

public class RotateTruck : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Rotates by 0.5 degrees per frame, so the spin speed follows frame rate.
		transform.Rotate(new Vector3(0,0,0.5f));
	}
}
