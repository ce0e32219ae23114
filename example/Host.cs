using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The host: does Unity's part for the game. Boot starts the game (the one persistent object), Run
/// takes one typed command and returns what it printed, including what the engine and the scripts
/// printed meanwhile (Debug.Log as "log: ...", audio as "play ...").
/// </summary>
public static class Host
{
	/// <summary>The nine billing product ids, in the order OBMENOInApps.purchaseSucessEvent reads them.</summary>
	public static readonly string[] Skus = {
		"noads", "coins_30000", "coins_75000", "coins_125000", "coins_420000", "coins_750000",
		"unlock_all", "starter_pack", "vip_pack"
	};

	/// <summary>The billing public key handed to GoogleIAB.init.</summary>
	public const string BillingKey = "example-billing-public-key";

	static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

	/// <summary>
	/// Starts the game afresh, as a new process would: resets the engine (PlayerPrefs reload from the
	/// PLAYERPREFS file) and the scripts' static state, creates the persistent "GameManager" object and
	/// runs one frame. No scene is loaded yet.
	/// </summary>
	public static void Boot ()
	{
		CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = Invariant;
		Engine.Reset ();
		InGameController.isPaused = false;
		InGameController.RateMeCount = 0;
		SelectCar.clickCount = 0;
		SelectedVehicle.current_VehicleNo = 0;
		SelectedVehicle.selectedVehicleName = null;
		SelectedVehicle.cameFromLevelCompeter = false;
		OBMENOInAppManager.storeProducts = null;
		if (MobileNativeDialog.current != null)
			MobileNativeDialog.answer (MNDialogResult.CLOSED);
		Scenes.NewAssets ();
		Engine.BuildScene = Scenes.Build;

		var go = new GameObject ("GameManager");
		go.AddComponent<GameManager> ();
		go.AddComponent<SoundManager> ();
		OBMENOInApps inApps = go.AddComponent<OBMENOInApps> ();
		inApps.allSkus = (string[])Skus.Clone ();
		inApps.key = BillingKey;
		go.AddComponent<OBMENOInAppManager> ();
		go.AddComponent<gameConfigs> ();
		Object.DontDestroyOnLoad (go);
		Engine.Step ();
	}

	/// <summary>Runs one command line and returns everything it printed (also written to the console).</summary>
	public static string Run (string commandLine)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter ();
		Console.SetOut (output);
		try {
			Execute (commandLine.Trim ());
		} finally {
			Console.SetOut (console);
			console.Write (output.ToString ());
			console.Flush ();
		}
		return output.ToString ();
	}

	static void Execute (string line)
	{
		string[] a = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0 || a [0].StartsWith ("#"))
			return;
		float[] n = a.Skip (1).Select (s => float.TryParse (s, NumberStyles.Float, Invariant, out float f) ? f : float.NaN).ToArray ();
		bool numbers = n.All (f => !float.IsNaN (f));
		switch (a [0]) {
		case "load" when a.Length == 2:
			Application.LoadLevel (a [1]);
			Engine.Step ();   // the old scene goes and the new one is built at the end of this frame
			Engine.Step ();   // the new scene's Awake and Start
			Say ("loaded " + Application.loadedLevelName);
			break;
		case "wait" when a.Length == 2 && numbers:
			Engine.Run (n [0]);
			Say ("waited " + F (n [0]) + " s");
			break;
		case "tap" when a.Length == 2:
			GameObject target = GameObject.Find (a [1]);
			Vector2? point = target == null ? null : ScreenPoint (target);
			if (point == null) {
				Say ("tap " + a [1] + ": no active object with a GUITexture or BoxCollider");
				break;
			}
			Say ("tap " + a [1] + " at " + P (point.Value));
			Tap (point.Value);
			break;
		case "tapat" when a.Length == 3 && numbers:
			Say ("tap at " + P (new Vector2 (n [0], n [1])));
			Tap (new Vector2 (n [0], n [1]));
			break;
		case "swipe" when a.Length == 5 && numbers:
			Say ("swipe " + P (new Vector2 (n [0], n [1])) + " to " + P (new Vector2 (n [2], n [3])));
			Swipe (new Vector2 (n [0], n [1]), new Vector2 (n [2], n [3]));
			break;
		case "tilt" when a.Length == 2 && numbers:
			Input.acceleration = new Vector3 (n [0], 0, 0);
			Say ("tilt " + F (n [0]));
			break;
		case "answer" when a.Length == 2 && (a [1] == "YES" || a [1] == "NO"):
			if (MobileNativeDialog.current == null) {
				Say ("answer " + a [1] + ": no dialog open");
				break;
			}
			Say ("answer " + a [1]);
			MobileNativeDialog.answer (a [1] == "YES" ? MNDialogResult.YES : MNDialogResult.NO);
			break;
		case "send" when a.Length >= 3:
			GameObject receiver = GameObject.Find (a [1]);
			if (receiver == null) {
				Say ("send " + a [1] + ": no active object");
				break;
			}
			object arg = a.Length > 3 ? Arg (string.Join (" ", a.Skip (3))) : null;
			Say ("send " + a [1] + " " + a [2] + (arg == null ? "" : " " + Convert.ToString (arg, Invariant)));
			receiver.SendMessage (a [2], arg);
			break;
		case "show" when a.Length == 1:
			Show ();
			break;
		case "show" when a.Length == 2:
			ShowObject (a [1]);
			break;
		default:
			Say ("unknown command: " + line
				+ " (load SCENE, wait SECONDS, tap NAME, tapat X Y, swipe X1 Y1 X2 Y2, tilt X, answer YES|NO, send NAME METHOD [ARG], show [NAME])");
			break;
		}
	}

	/// <summary>A tap: the button goes down for one frame, then up for one frame, at one screen point.</summary>
	public static void Tap (Vector2 point)
	{
		Engine.Press (point);
		Engine.Step ();
		Engine.Release (point);
		Engine.Step ();
	}

	/// <summary>Press at one point, move to the other over ten frames, release there.</summary>
	public static void Swipe (Vector2 from, Vector2 to)
	{
		Engine.Press (from);
		Engine.Step ();
		for (int i = 1; i <= 10; i++) {
			Engine.Move (new Vector2 (from.x + (to.x - from.x) * i / 10, from.y + (to.y - from.y) * i / 10));
			Engine.Step ();
		}
		Engine.Release (to);
		Engine.Step ();
	}

	/// <summary>
	/// Where a tap on the object lands: the centre of its GUITexture's screen rect, else the centre of
	/// its BoxCollider as the main camera sees it; null when it has neither.
	/// </summary>
	public static Vector2? ScreenPoint (GameObject go)
	{
		GUITexture texture = go.guiTexture;
		if (texture != null) {
			Rect r = texture.GetScreenRect ();
			return new Vector2 (r.x + r.width / 2, r.y + r.height / 2);
		}
		BoxCollider box = go.GetComponent<BoxCollider> ();
		if (box != null && Camera.main != null) {
			Vector3 s = Camera.main.WorldToScreenPoint (go.transform.position + box.center);
			return new Vector2 (s.x, s.y);
		}
		return null;
	}

	/// <summary>The named object (or path "Parent/Child"), active ones first, else an inactive one.</summary>
	public static GameObject Find (string name)
	{
		GameObject found = GameObject.Find (name);
		if (found != null)
			return found;
		string[] path = name.Trim ('/').Split ('/');
		foreach (GameObject go in Engine.Objects) {
			Transform t = go.transform;
			int i = path.Length - 1;
			while (i >= 0 && t != null && t.name == path [i]) {
				t = t.parent;
				i--;
			}
			if (i < 0)
				return go;
		}
		return null;
	}

	static object Arg (string text)
	{
		if (float.TryParse (text, NumberStyles.Float, Invariant, out float f))
			return f;
		if (text == "True" || text == "False")
			return text == "True";
		return text;
	}

	static void Show ()
	{
		Say ("scene: " + Application.loadedLevelName);
		if (GameManager.SharedInstance != null)
			Say ("coins: " + GameManager.SharedInstance.TotalCoins);
		foreach (KeyValuePair<string, string> pref in PlayerPrefs.All)
			Say ("pref " + pref.Key + "=" + pref.Value);
		GameObject[] live = Engine.Objects.Where (go => go.activeInHierarchy).ToArray ();
		foreach (GameObject go in live) {
			GUIText text = go.guiText;
			if (text != null && text.enabled)
				Say ("text " + go.name + ": " + Flat (text.text));
			TextMesh mesh = go.GetComponent<TextMesh> ();
			if (mesh != null)
				Say ("text " + go.name + ": " + Flat (mesh.text));
		}
		foreach (string label in Engine.Labels)
			Say ("label: " + Flat (label));
		foreach (GameObject go in live) {
			AudioSource source = go.audio;
			if (source != null && source.enabled && source.isPlaying)
				Say ("sound " + go.name + ": " + source.clip.name + (source.loop ? " loop" : " once"));
		}
		if (Application.lastURL != null)
			Say ("url: " + Application.lastURL);
		Say ("timeScale: " + F (Time.timeScale));
	}

	static void ShowObject (string name)
	{
		GameObject go = Find (name);
		if (go == null) {
			Say ("show " + name + ": no such object");
			return;
		}
		Say ("object: " + name);
		Say ("active: " + go.activeInHierarchy);
		Say ("position: " + go.transform.position);
		Say ("localScale: " + go.transform.localScale);
		GUITexture texture = go.guiTexture;
		if (texture != null) {
			Say ("texture: " + (texture.texture == null ? "none" : texture.texture.name));
			Say ("alpha: " + F (texture.color.a));
		}
		if (go.guiText != null)
			Say ("text: " + Flat (go.guiText.text));
		if (go.GetComponent<TextMesh> () != null)
			Say ("text: " + Flat (go.GetComponent<TextMesh> ().text));
		Animator animator = go.GetComponent<Animator> ();
		if (animator != null) {
			Say ("animator: " + (animator.enabled ? "enabled" : "disabled"));
			foreach (KeyValuePair<string, object> p in animator.Parameters.OrderBy (p => p.Key, StringComparer.Ordinal))
				Say ("param " + p.Key + "=" + Convert.ToString (p.Value, Invariant));
		}
	}

	static void Say (string line) { Console.WriteLine (line); }

	static string Flat (string text) { return (text ?? "").Replace ("\r", "").Replace ("\n", "\\n"); }

	static string F (float f) { return f.ToString ("0.###", Invariant); }

	static string P (Vector2 p) { return "(" + F (p.x) + ", " + F (p.y) + ")"; }
}
