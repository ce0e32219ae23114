using UnityEngine;

/// <summary>
/// Drives the player's car: while the race runs it moves forward along z at a steady speed and
/// steers with the device tilt, held inside the track bounds. Hitting an obstacle ends the race.
/// </summary>
public class CarControlScript1 : MonoBehaviour {

	/// <summary>
	/// Forward speed in units per second; 10 units are one meter.
	/// </summary>
	public float speed = 100;
	/// <summary>
	/// Sideways units per second at full tilt (acceleration.x of 1).
	/// </summary>
	public float steerSpeed = 150;
	/// <summary>
	/// Whole meters driven in this run.
	/// </summary>
	public int distCovered;

	float distance;

	private static CarControlScript1 _instance = null;
	public static CarControlScript1 SharedInstance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType (typeof(CarControlScript1)) as CarControlScript1;
			}
			return _instance;
		}
	}

	void Update () {
		if (InGameController.SharedInstance.isStartGame && !InGameController.SharedInstance.isGameOver) {
			float step = speed * Time.deltaTime;
			distance += step;
			distCovered = (int)(distance / 10);
			// Same track bounds as the cameras: x stays inside [-95, 95].
			float x = Mathf.Clamp (transform.position.x + Input.acceleration.x * steerSpeed * Time.deltaTime, -95, 95);
			transform.position = new Vector3 (x, transform.position.y, transform.position.z + step);
		}
	}

	void OnTriggerEnter (Collider other) {
		if (other.tag == "Obstacle") {
			InGameController.SharedInstance.isGameOver = true;
		}
	}
}
