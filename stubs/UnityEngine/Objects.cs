// Stand-in for the Unity engine (not Unity itself): objects, components and transforms, kept plainly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = ReferenceEquals (a, null) || a.destroyed;
			bool bNull = ReferenceEquals (b, null) || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static implicit operator bool (Object o) { return o != null; }

		public override bool Equals (object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode () { return base.GetHashCode (); }

		public override string ToString () { return name; }

		public static Object FindObjectOfType (Type type)
		{
			Object[] found = FindObjectsOfType (type);
			return found.Length > 0 ? found [0] : null;
		}

		public static Object[] FindObjectsOfType (Type type)
		{
			var found = new List<Object> ();
			foreach (GameObject go in Engine.objects.ToArray ()) {
				if (!go.activeInHierarchy)
					continue;
				// Only components are matched, so typeof(GameObject) gives an empty array, unlike
				// Unity, which returns the active game objects.
				foreach (Component c in go.components)
					if (type.IsInstanceOfType (c))
						found.Add (c);
			}
			return found.ToArray ();
		}

		public static void Destroy (Object obj)
		{
			if (obj != null)
				Engine.destroyQueue.Add (obj);
		}

		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null)
				go.keepOnLoad = true;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
				return null;
			GameObject copy = source.Copy (null);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// The cloned GameObject is returned even for a component argument, unlike Unity, which
			// returns the clone's matching component.
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool keepOnLoad;
		bool active = true;
		readonly Transform ownTransform;

		public string tag = "Untagged";

		public GameObject (string name) : this (name, true) { }

		// A prefab loaded from Resources is a template outside the scene: it is never updated or found.
		internal GameObject (string name, bool inScene)
		{
			this.name = name;
			ownTransform = new Transform ();
			Attach (ownTransform);
			if (inScene)
				Engine.objects.Add (this);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture> (); } }
		public GUIText guiText { get { return GetComponent<GUIText> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			active = value;
			if (value && activeInHierarchy)
				Engine.Activate (this);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }

		public Component AddComponent (string className)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies ())
				foreach (Type type in assembly.GetTypes ())
					if (type.Name == className && typeof(Component).IsAssignableFrom (type))
						return AddComponent (type);
			return null;
		}

		public Component AddComponent (Type type)
		{
			var component = (Component)Activator.CreateInstance (type, true);
			// Unity gives serialized public fields of class type an instance.
			foreach (FieldInfo field in type.GetFields (BindingFlags.Public | BindingFlags.Instance))
				if (field.FieldType == typeof(GUIStyle) && field.GetValue (component) == null)
					field.SetValue (component, new GUIStyle ());
			Attach (component);
			return component;
		}

		void Attach (Component component)
		{
			component.owner = this;
			components.Add (component);
		}

		public T GetComponent<T> () where T : Component { return (T)GetComponent (typeof(T)); }

		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType (c) && !c.destroyed)
					return c;
			return null;
		}

		public void SendMessage (string methodName) { SendMessage (methodName, null); }

		public void SendMessage (string methodName, object value)
		{
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour && !c.destroyed)
					Engine.Call (c, methodName, value);
		}

		public static GameObject Find (string name)
		{
			string[] path = name.Trim ('/').Split ('/');
			foreach (GameObject go in Engine.objects.ToArray ()) {
				if (!go.activeInHierarchy || go.name != path [path.Length - 1])
					continue;
				Transform t = go.transform;
				int i = path.Length - 2;
				while (i >= 0 && t.parent != null && t.parent.name == path [i]) {
					t = t.parent;
					i--;
				}
				if (i < 0 && (!name.StartsWith ("/") || t.parent == null))
					return go;
			}
			return null;
		}

		// Copies this object, its components (field by field) and its children into the scene.
		internal GameObject Copy (Transform parent)
		{
			var copy = new GameObject (name);
			copy.tag = tag;
			copy.active = active;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			if (parent != null)
				copy.transform.SetParentLocal (parent);
			copy.transform.localPosition = transform.localPosition;
			foreach (Component c in components)
				if (!(c is Transform))
					copy.Attach (c.Clone ());
			foreach (Transform child in transform)
				child.gameObject.Copy (copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, started;

		public override string name { get { return owner.name; } set { owner.name = value; } }
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public GUITexture guiTexture { get { return owner.guiTexture; } }
		public GUIText guiText { get { return owner.guiText; } }
		public AudioSource audio { get { return owner.audio; } }

		public T GetComponent<T> () where T : Component { return owner.GetComponent<T> (); }

		public void SendMessage (string methodName, object value = null) { owner.SendMessage (methodName, value); }

		internal Component Clone ()
		{
			var copy = (Component)MemberwiseClone ();
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				bool wasEnabled = isEnabled;
				isEnabled = value;
				// Turning a behaviour off calls nothing, and SetActive(false) neither, unlike
				// Unity, which sends OnDisable.
				if (value && !wasEnabled && awoken && gameObject.activeInHierarchy)
					Engine.Call (this, "OnEnable", null);
			}
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int readyFrame;
		internal float resumeAt;
		internal bool atEndOfFrame;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print (object message) { Debug.Log (message); }

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add (co);
			Engine.Advance (co);
			return co;
		}

		public Coroutine StartCoroutine (string methodName)
		{
			return StartCoroutine ((IEnumerator)Engine.Call (this, methodName, null));
		}

		public void Invoke (string methodName, float time) { InvokeRepeating (methodName, time, -1); }

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add (new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position {
			// Only the parent's position is added; its rotation and scale are ignored, unlike
			// Unity.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }

		// Setting the parent keeps the world position.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				SetParentLocal (value);
				position = world;
			}
		}

		internal void SetParentLocal (Transform value)
		{
			if (parentTransform != null)
				parentTransform.children.Remove (this);
			parentTransform = value;
			if (value != null)
				value.children.Add (this);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) { return children [index]; }

		/// <summary>
		/// Only a direct child's name matches, unlike Unity, which also takes a path such as a/b.
		/// </summary>
		public Transform Find (string childName) { return children.Find (c => c.name == childName); }

		/// <summary>
		/// Angles add without wrapping into 0 to 360, unlike Unity's eulerAngles.
		/// </summary>
		public void Rotate (Vector3 eulerAngles) { rotation = Quaternion.Euler (rotation.eulerAngles + eulerAngles); }

		public void Translate (Vector3 translation) { position += translation; }

		// Enumerates a copy, so callers may re-parent children while looping.
		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }
	}
}
