using UnityEngine;

/// <summary>
/// Persistent game state kept across scenes: the coin balance, the sound pause flag, the scene that
/// follows "Loading", and the transform the background music plays on.
/// </summary>
public class GameManager : MonoBehaviour {

	public int TotalCoins;
	public string NextScene;
	public Transform BGSoundTransform;
	public bool isSoundPause;
	public bool is3rdVehicleUnlock;
	public bool is5thVehicleUnlock;

	private static GameManager _instance = null;
	public static GameManager SharedInstance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType (typeof(GameManager)) as GameManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Seconds the Loading scene is shown before NextScene is loaded.
	/// </summary>
	float loadingDelay = 2.0f;
	float loadingTime;
	int currentIndex;
	string loadLevelName;

	void Awake () {
		DontDestroyOnLoad (gameObject);
		BGSoundTransform = transform;
		TotalCoins = PlayerPrefs.GetInt ("TotalCoins");
	}

	void Update () {
		// The Loading scene only animates; leaving it is done here.
		if (Application.loadedLevelName == "Loading" && !string.IsNullOrEmpty (NextScene)) {
			loadingTime += Time.deltaTime;
			if (loadingTime >= loadingDelay) {
				string scene = NextScene;
				NextScene = null;
				loadingTime = 0;
				Application.LoadLevel (scene);
			}
		} else {
			loadingTime = 0;
		}
	}

	/// <summary>
	/// Plays a press-and-release scale bounce on the button, then loads the level when the second
	/// tween completes. Only index 0 loads a scene.
	/// </summary>
	public void SetToActiveButton (GameObject gObject, string loadLevel, int cIndex = 0) {
		loadLevelName = loadLevel;
		currentIndex = cIndex;

		iTween.ScaleTo (gObject.gameObject, iTween.Hash ("x", -0.02, "y", -0.02, "time", 0.1, "delay", 0.1, "easetype", "easeInOutQuart"));
		iTween.ScaleTo (gObject.gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.1, "delay", 0.2, "easetype",
		"easeInOutQuart", "onComplete", "RequestToLoadLevel", "onCompleteTarget", gameObject));
	}

	void RequestToLoadLevel () {
		switch (currentIndex) {
			case 0:
				Application.LoadLevel (loadLevelName);
			break;

			case 1:
			break;
		}
	}
}
