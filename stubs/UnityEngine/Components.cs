// Stand-in for the Unity engine (not Unity itself): the components the scripts use, with blank assets and no rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D (string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		internal AudioClip (string name) { this.name = name; }
	}

	public class Material : Object
	{
		/// <summary>
		/// Kept apart from the colors that SetColor stores, so SetColor("_Color", ...) leaves this
		/// field unchanged, unlike Unity, where color reads and writes the "_Color" property.
		/// </summary>
		public Color color = Color.white;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color> ();

		public Material (string name) { this.name = name; }

		public void SetColor (string propertyName, Color value) { colors [propertyName] = value; }

		public Color GetColor (string propertyName) { return colors.TryGetValue (propertyName, out Color c) ? c : Color.white; }
	}

	public class Sprite : Object
	{
		public Bounds bounds;

		/// <summary>A sprite of the given size in world units, as its import settings would give.</summary>
		public Sprite (Vector3 size) { bounds = new Bounds (Vector3.zero, size); }
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
		public Color color = Color.white;
	}

	public class Rigidbody : Component { }

	public class Collider : Component
	{
		public bool enabled = true;
	}

	/// <summary>Every box is a trigger; its size is in world units.</summary>
	public class BoxCollider : Collider
	{
		/// <summary>
		/// Only the transform's position moves the box and its rotation is ignored, unlike Unity,
		/// where a box collider turns with its transform.
		/// </summary>
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 worldCenter { get { return transform.position + center; } }

		internal bool Overlaps (BoxCollider other)
		{
			Vector3 d = worldCenter - other.worldCenter;
			Vector3 s = (size + other.size) * 0.5f;
			return Math.Abs (d.x) < s.x && Math.Abs (d.y) < s.y && Math.Abs (d.z) < s.z;
		}

		// The distance along the ray to this box, or -1 when the ray misses it.
		internal float Hit (Ray ray)
		{
			float near = 0, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, dir = { ray.direction.x, ray.direction.y, ray.direction.z };
			Vector3 c = worldCenter;
			float[] lo = { c.x - size.x / 2, c.y - size.y / 2, c.z - size.z / 2 }, hi = { c.x + size.x / 2, c.y + size.y / 2, c.z + size.z / 2 };
			for (int i = 0; i < 3; i++) {
				if (dir [i] == 0) {
					if (o [i] < lo [i] || o [i] > hi [i])
						return -1;
					continue;
				}
				float t1 = (lo [i] - o [i]) / dir [i], t2 = (hi [i] - o [i]) / dir [i];
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	public static class Physics
	{
		/// <summary>
		/// A ray whose origin lies inside a box hits it at distance 0, unlike Unity, which does not
		/// detect a collider containing the origin; only hitInfo.collider is filled in here, where
		/// Unity also reports the point and distance.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit ();
			float best = float.MaxValue;
			foreach (GameObject go in Engine.objects.ToArray ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is BoxCollider box && box.enabled) {
							float t = box.Hit (ray);
							if (t >= 0 && t < best) {
								best = t;
								hitInfo.collider = box;
							}
						}
			return hitInfo.collider != null;
		}
	}

	/// <summary>An orthographic camera looking along +z.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main {
			get {
				foreach (Object o in FindObjectsOfType (typeof(Camera)))
					if (((Camera)o).tag == "MainCamera")
						return (Camera)o;
				return null;
			}
		}

		float pixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 d = position - transform.position;
			return new Vector3 (d.x * pixelsPerUnit + Screen.width / 2f, d.y * pixelsPerUnit + Screen.height / 2f, d.z);
		}

		public Ray ScreenPointToRay (Vector3 position)
		{
			Vector3 c = transform.position;
			return new Ray (new Vector3 (c.x + (position.x - Screen.width / 2f) / pixelsPerUnit, c.y + (position.y - Screen.height / 2f) / pixelsPerUnit, c.z), Vector3.forward);
		}
	}

	/// <summary>Parameters are kept; a clip the host sets plays while enabled and sends its end event once.</summary>
	public class Animator : Behaviour
	{
		public readonly Dictionary<string, object> Parameters = new Dictionary<string, object> ();
		float clipLength, clipTime;
		string endEvent;

		public void SetClip (float length, string endEventName)
		{
			clipLength = length;
			clipTime = 0;
			endEvent = endEventName;
		}

		internal void Advance ()
		{
			if (!enabled || endEvent == null)
				return;
			clipTime += Time.deltaTime;
			if (clipTime >= clipLength) {
				string message = endEvent;
				endEvent = null;
				gameObject.SendMessage (message);
			}
		}

		public void SetInteger (string name, int value) { Parameters [name] = value; }
		public int GetInteger (string name) { return Parameters.TryGetValue (name, out object v) ? (int)v : 0; }
		public void SetBool (string name, bool value) { Parameters [name] = value; }
		public bool GetBool (string name) { return Parameters.TryGetValue (name, out object v) && (bool)v; }
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUIText : Behaviour
	{
		public string text;
		public int fontSize;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = Color.white;
		public Rect pixelInset;

		/// <summary>transform.position is in viewport units: position x screen size + pixelInset.</summary>
		public Rect GetScreenRect ()
		{
			Vector3 p = transform.position;
			return new Rect (p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	/// <summary>Placeholder clips have no length: a source that does not loop stops on the next frame.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool ignoreListenerVolume;
		bool playing;
		int playFrame;

		public bool isPlaying { get { return playing && clip != null && (loop || Time.frameCount == playFrame); } }

		public void Play ()
		{
			if (clip == null)
				return;
			playing = true;
			playFrame = Time.frameCount;
			Console.WriteLine ("play " + gameObject.name + ": " + clip.name + (loop ? " loop" : " once"));
		}

		public void Stop () { playing = false; }

		public void PlayOneShot (AudioClip oneShot) { Console.WriteLine ("play " + gameObject.name + ": " + oneShot.name + " once"); }
	}
}
