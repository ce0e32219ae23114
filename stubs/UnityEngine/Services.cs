// Stand-in for the Unity engine (not Unity itself): time, input, screen, settings, assets, GUI and logging.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeScale = 1;
		public static int frameCount { get; private set; }

		internal static void Advance ()
		{
			frameCount++;
			// Every frame lasts a fixed 1/60 second times timeScale, unlike Unity, where deltaTime
			// follows real frame time.
			deltaTime = timeScale / 60f;
			time += deltaTime;
		}

		internal static void Reset ()
		{
			deltaTime = time = 0;
			frameCount = 0;
			timeScale = 1;
		}
	}

	/// <summary>The host sets the mouse and the tilt; down and up last one frame.</summary>
	public static class Input
	{
		static bool held, down, up;

		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; set; }

		/// <summary>
		/// Any button other than 0 reads false, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && up; }
		public static bool GetMouseButton (int button) { return button == 0 && held; }

		internal static void Set (Vector2 point, bool isHeld, bool isDown, bool isUp)
		{
			mousePosition = point;
			held = isHeld;
			down = isDown;
			up = isUp;
		}

		internal static void EndFrame () { down = up = false; }

		internal static void Reset ()
		{
			held = down = up = false;
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width = 1280, height = 800;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		/// <summary>The last address OpenURL was given.</summary>
		public static string lastURL;

		/// <summary>At the end of the frame the old scene goes and the host builds this one.</summary>
		public static void LoadLevel (string name) { Engine.pendingLevel = name; }

		public static void OpenURL (string url)
		{
			// Nothing is opened, unlike Unity; the address is only kept and printed.
			lastURL = url;
			Console.WriteLine ("url: " + url);
		}
	}

	/// <summary>Kept in the file that the environment variable PLAYERPREFS names, one KEY=VALUE a line; else in memory.</summary>
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, string> prefs = new SortedDictionary<string, string> (StringComparer.Ordinal);

		public static IEnumerable<KeyValuePair<string, string>> All { get { return prefs; } }

		static string file { get { return Environment.GetEnvironmentVariable ("PLAYERPREFS"); } }

		internal static void Load ()
		{
			prefs.Clear ();
			if (string.IsNullOrEmpty (file) || !File.Exists (file))
				return;
			foreach (string line in File.ReadAllLines (file)) {
				int eq = line.IndexOf ('=');
				if (eq > 0)
					prefs [line.Substring (0, eq)] = line.Substring (eq + 1);
			}
		}

		static void Set (string key, string value)
		{
			prefs [key] = value;
			// Each change is written to the file at once, whereas Unity writes on Save or quit.
			Save ();
		}

		static void Save ()
		{
			if (!string.IsNullOrEmpty (file))
				File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
		}

		public static void SetInt (string key, int value) { Set (key, value.ToString (CultureInfo.InvariantCulture)); }
		public static void SetFloat (string key, float value) { Set (key, value.ToString (CultureInfo.InvariantCulture)); }
		public static void SetString (string key, string value) { Set (key, value); }

		public static int GetInt (string key, int defaultValue = 0)
		{
			return prefs.TryGetValue (key, out string v) && int.TryParse (v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue = 0)
		{
			return prefs.TryGetValue (key, out string v) && float.TryParse (v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		}

		public static string GetString (string key, string defaultValue = "") { return prefs.TryGetValue (key, out string v) ? v : defaultValue; }

		public static void DeleteAll ()
		{
			prefs.Clear ();
			Save ();
		}
	}

	/// <summary>Loads blank placeholders from Resources/ beside the running assembly; a missing file gives null.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object> ();

		public static Object Load (string path)
		{
			if (loaded.TryGetValue (path, out Object asset))
				return asset;
			string dir = Path.Combine (AppContext.BaseDirectory, "Resources", Path.GetDirectoryName (path));
			string file = Directory.Exists (dir) ? Directory.GetFiles (dir, Path.GetFileName (path) + ".*").FirstOrDefault () : null;
			if (file == null)
				return null;
			string name = Path.GetFileNameWithoutExtension (file);
			switch (Path.GetExtension (file)) {
			case ".wav": asset = new AudioClip (name); break;
			case ".png": asset = new Texture2D (name); break;
			case ".mat": asset = new Material (name); break;
			case ".prefab": asset = new GameObject (name, false); break;
			}
			loaded [path] = asset;
			return asset;
		}

		/// <summary>
		/// Frees nothing and leaves the asset cached, unlike Unity, which unloads it.
		/// </summary>
		public static void UnloadAsset (Object asset) { }
	}

	public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

	public static class RenderSettings
	{
		public static Material skybox;
		public static bool fog;
		public static FogMode fogMode;
		public static float fogDensity, fogStartDistance, fogEndDistance;

		internal static void Reset ()
		{
			skybox = null;
			fog = false;
			fogMode = FogMode.ExponentialSquared;
			fogDensity = fogStartDistance = fogEndDistance = 0;
		}
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine ("log: " + message); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class GUIStyle
	{
		public int fontSize;

		public static GUIStyle none { get { return new GUIStyle (); } }
	}

	/// <summary>Draws nothing. Label texts and places are kept for the host; a Button is pressed on the frame the mouse is released inside it.</summary>
	public static class GUI
	{
		public static int depth;
		public static Color color;
		public static bool enabled;
		public static Matrix4x4 matrix;
		static readonly Stack<Rect> groups = new Stack<Rect> ();

		internal static void Reset ()
		{
			depth = 0;
			color = Color.white;
			enabled = true;
			matrix = Matrix4x4.identity;
			groups.Clear ();
		}

		public static void BeginGroup (Rect position)
		{
			Vector2 offset = groups.Count > 0 ? new Vector2 (groups.Peek ().x, groups.Peek ().y) : new Vector2 (0, 0);
			groups.Push (new Rect (position.x + offset.x, position.y + offset.y, position.width, position.height));
		}

		public static void EndGroup () { groups.Pop (); }

		public static void Label (Rect position, string text, GUIStyle style)
		{
			Engine.Labels.Add (text);
			Engine.LabelRects.Add (InGroup (position));
		}

		public static void DrawTexture (Rect position, Texture image) { }

		public static bool Button (Rect position, string text, GUIStyle style) { return Pressed (position); }

		public static bool Button (Rect position, Texture image, GUIStyle style) { return Pressed (position); }

		// The mouse in GUI coordinates (y top-down), through the matrix, inside every open group.
		static bool Pressed (Rect position)
		{
			if (!enabled || !Input.GetMouseButtonUp (0))
				return false;
			Vector3 mouse = matrix.InversePoint (new Vector3 (Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0));
			foreach (Rect group in groups)
				if (!group.Contains (mouse))
					return false;
			return InGroup (position).Contains (mouse);
		}

		static Rect InGroup (Rect position)
		{
			Vector2 offset = groups.Count > 0 ? new Vector2 (groups.Peek ().x, groups.Peek ().y) : new Vector2 (0, 0);
			return new Rect (position.x + offset.x, position.y + offset.y, position.width, position.height);
		}
	}
}
