/*
 * Each frame places the camera at height 38, 85 units behind Target on z, with x following Target
 * but held within -95 to 95.
 */
using UnityEngine;

public class UpgradeCamera : MonoBehaviour {
	
	public Transform		Target;
	
	public float height 		= 5.0f;		
	public float heightDamping 	= 2.0f;

	
	/// <summary>
	/// Found in the scene on first access, then cached.
	/// </summary>
	private static UpgradeCamera	_instance		=	null;
	public static	UpgradeCamera 	SharedInstance 
	{
		get {
			if (_instance == null) {
					_instance = FindObjectOfType(typeof(UpgradeCamera)) as UpgradeCamera;
			}
			return _instance;
		}
	}
	// Use this for initialization
	void Start() {
		
	}
	
	void StartRace(){
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(new Vector3(0, 0,  1 * Time.deltaTime * 400));
		transform.position = new Vector3(Mathf.Clamp(Target.position.x, -95, 95), 
										38, 
										Target.position.z - 85);
		
	}
}
