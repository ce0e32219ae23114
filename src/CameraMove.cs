using UnityEngine;

/// <summary>
/// In-game camera: keeps a fixed distance behind and above Target, with x held inside the track
/// bounds, and starts the race when its intro animation ends.
/// </summary>
public class CameraMove : MonoBehaviour {

	/// <summary>
	/// The selected car model, set by InGameController.getSelectedCar.
	/// </summary>
	public GameObject Target;

	private static CameraMove _instance = null;
	public static CameraMove SharedInstance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType (typeof(CameraMove)) as CameraMove;
			}
			return _instance;
		}
	}

	void Update () {
		if (Target != null) {
			transform.position = new Vector3 (Mathf.Clamp (Target.transform.position.x, -95, 95),
											38,
											Target.transform.position.z - 85);
		}
	}

	/// <summary>
	/// Event at the end of the intro animation, sent by name.
	/// </summary>
	void StartRace () {
		InGameController.SharedInstance.isStartGame = true;
	}
}
