// Stand-in for the Unity engine's player loop (not Unity itself): the host steps frames, taps and loads scenes here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float due, repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Object> destroyQueue = new List<Object> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)> ();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo> ();
		internal static string pendingLevel;
		static bool inEndOfFrame;

		/// <summary>Builds a scene's objects; LoadLevel calls it once the old scene is gone.</summary>
		public static Action<string> BuildScene;

		/// <summary>Every live GameObject of the scene, active or not, in creation order.</summary>
		public static IReadOnlyList<GameObject> Objects { get { return objects; } }

		/// <summary>The texts of the GUI.Label calls of the last frame, and where each was drawn (GUI space).</summary>
		public static readonly List<string> Labels = new List<string> ();
		public static readonly List<Rect> LabelRects = new List<Rect> ();

		public static void Reset ()
		{
			foreach (GameObject go in objects.ToArray ())
				DestroyNow (go);
			objects.Clear ();
			destroyQueue.Clear ();
			invokes.Clear ();
			coroutines.Clear ();
			touching.Clear ();
			Labels.Clear ();
			LabelRects.Clear ();
			pendingLevel = null;
			Time.Reset ();
			Input.Reset ();
			Screen.width = 1280;
			Screen.height = 800;
			AudioListener.volume = 1;
			AudioListener.pause = false;
			RenderSettings.Reset ();
			Application.loadedLevelName = "";
			Application.lastURL = null;
			PlayerPrefs.Load ();
		}

		public static void Run (float seconds)
		{
			for (int i = Mathf.RoundToInt (seconds * 60); i > 0; i--)
				Step ();
		}

		public static void Press (Vector2 point) { Input.Set (point, true, true, false); }

		public static void Move (Vector2 point) { Input.Set (point, true, false, false); }

		public static void Release (Vector2 point) { Input.Set (point, false, false, true); }

		/// <summary>One frame of 1/60 s.</summary>
		public static void Step ()
		{
			// FixedUpdate and LateUpdate are never called by this loop, unlike Unity, which calls
			// FixedUpdate on its physics steps and LateUpdate after Update.
			Time.Advance ();
			AwakeNew ();
			foreach (Component c in Live ())
				if (c is MonoBehaviour mb && mb.awoken && !mb.started && mb.enabled) {
					mb.started = true;
					Call (mb, "Start", null);
				}
			// Triggers fire once per frame, before Update, for any overlapping enabled boxes on
			// different objects, with no Rigidbody needed, unlike Unity, which sends them from its
			// physics step and only when one of the pair has a Rigidbody.
			Triggers ();
			foreach (Component c in Live ())
				if (c is MonoBehaviour mb && mb.started && mb.enabled && !mb.destroyed)
					Call (mb, "Update", null);
			foreach (Component c in Live ())
				if (c is Animator animator)
					animator.Advance ();
			RunInvokes ();
			RunCoroutines (false);
			Labels.Clear ();
			LabelRects.Clear ();
			foreach (Component c in Live ())
				if (c is MonoBehaviour mb && mb.started && mb.enabled && !mb.destroyed && Find (mb.GetType (), "OnGUI", false) != null) {
					GUI.Reset ();
					Call (mb, "OnGUI", null);
				}
			RunCoroutines (true);
			Input.EndFrame ();
			foreach (Object obj in destroyQueue.ToArray ()) {
				if (obj is GameObject go)
					DestroyNow (go);
				else if (obj is Component c) {
					c.destroyed = true;
					c.gameObject.components.Remove (c);
				}
			}
			destroyQueue.Clear ();
			if (pendingLevel != null)
				LoadPending ();
		}

		static void LoadPending ()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray ()) {
				Transform root = go.transform;
				while (root.parent != null)
					root = root.parent;
				if (!root.gameObject.keepOnLoad)
					DestroyNow (go);
			}
			Application.loadedLevelName = level;
			BuildScene?.Invoke (level);
		}

		/// <summary>
		/// Destroying sends no OnDisable or OnDestroy, unlike Unity, which calls both on the
		/// scripts of a destroyed object.
		/// </summary>
		static void DestroyNow (GameObject go)
		{
			if (go.destroyed)
				return;
			foreach (Transform child in go.transform)
				DestroyNow (child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			go.transform.SetParentLocal (null);
			objects.Remove (go);
		}

		// Components of active scene objects, over a copy.
		static List<Component> Live ()
		{
			var live = new List<Component> ();
			foreach (GameObject go in objects.ToArray ())
				if (go.activeInHierarchy)
					live.AddRange (go.components);
			return live;
		}

		// Awake (then OnEnable) for new components on active objects: all of them before any Start.
		static void AwakeNew ()
		{
			bool found = true;
			while (found) {
				found = false;
				foreach (Component c in Live ())
					if (!c.awoken) {
						found = true;
						Wake (c);
					}
			}
		}

		static void Wake (Component c)
		{
			c.awoken = true;
			if (c is MonoBehaviour mb) {
				Call (mb, "Awake", null);
				if (mb.enabled)
					Call (mb, "OnEnable", null);
			}
		}

		// SetActive(true): Awake the first time, OnEnable each time, for the object and its active children.
		internal static void Activate (GameObject go)
		{
			foreach (Component c in go.components.ToArray ()) {
				if (!c.awoken)
					Wake (c);
				else if (c is MonoBehaviour mb && mb.enabled)
					Call (mb, "OnEnable", null);
			}
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf)
					Activate (child.gameObject);
		}

		static void Triggers ()
		{
			var boxes = new List<BoxCollider> ();
			foreach (Component c in Live ())
				if (c is BoxCollider box && box.enabled)
					boxes.Add (box);
			var now = new HashSet<(BoxCollider, BoxCollider)> ();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					if (boxes [i].gameObject != boxes [j].gameObject && boxes [i].Overlaps (boxes [j]))
						now.Add ((boxes [i], boxes [j]));
			foreach (var pair in now)
				Touch (pair, touching.Contains (pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in touching)
				if (!now.Contains (pair) && pair.Item1 != null && pair.Item2 != null)
					Touch (pair, "OnTriggerExit");
			touching.Clear ();
			touching.UnionWith (now);
		}

		static void Touch ((BoxCollider, BoxCollider) pair, string message)
		{
			SendTo (pair.Item1.gameObject, message, pair.Item2);
			SendTo (pair.Item2.gameObject, message, pair.Item1);
		}

		static void SendTo (GameObject go, string message, Collider other)
		{
			if (go.destroyed || other.destroyed)
				return;
			foreach (Component c in go.components.ToArray ())
				if (c is MonoBehaviour && !c.destroyed)
					Call (c, message, other);
		}

		static void RunInvokes ()
		{
			foreach (Invocation inv in invokes.ToArray ()) {
				if (inv.owner.destroyed) {
					invokes.Remove (inv);
					continue;
				}
				if (Time.time < inv.due)
					continue;
				if (inv.repeat >= 0)
					inv.due += Math.Max (inv.repeat, Time.deltaTime);
				else
					invokes.Remove (inv);
				Call (inv.owner, inv.method, null);
			}
		}

		static void RunCoroutines (bool endOfFrame)
		{
			inEndOfFrame = endOfFrame;
			foreach (Coroutine co in coroutines.ToArray ()) {
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) {
					coroutines.Remove (co);
					continue;
				}
				if (co.atEndOfFrame == endOfFrame && Time.frameCount >= co.readyFrame && Time.time >= co.resumeAt)
					Advance (co);
			}
			inEndOfFrame = false;
		}

		internal static void Advance (Coroutine co)
		{
			bool more;
			try {
				more = co.routine.MoveNext ();
			} catch (Exception e) {
				Report (e);
				more = false;
			}
			if (!more) {
				coroutines.Remove (co);
				return;
			}
			object current = co.routine.Current;
			co.atEndOfFrame = current is WaitForEndOfFrame;
			// Any yielded value other than WaitForSeconds or WaitForEndOfFrame resumes on the next
			// frame, so yielding a started coroutine does not wait for it to finish as Unity does.
			co.readyFrame = Time.frameCount + (co.atEndOfFrame && !inEndOfFrame ? 0 : 1);
			co.resumeAt = current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
		}

		/// <summary>Calls a message by name on any access level, with the value when it takes one.</summary>
		internal static object Call (Component target, string name, object value)
		{
			MethodInfo method = Find (target.GetType (), name, value != null) ?? Find (target.GetType (), name, value == null);
			if (method == null)
				return null;
			try {
				object[] args = new object[method.GetParameters ().Length];
				if (args.Length == 1) {
					Type type = method.GetParameters () [0].ParameterType;
					args [0] = value == null || type.IsInstanceOfType (value) ? value : Convert.ChangeType (value, type);
				}
				object result = method.Invoke (target, args);
				// A Start or Awake that returns an IEnumerator runs as a coroutine; Unity does
				// this for Start but not for Awake.
				if (result is IEnumerator routine && (name == "Start" || name == "Awake"))
					return ((MonoBehaviour)target).StartCoroutine (routine);
				return result;
			} catch (Exception e) {
				Report (e is TargetInvocationException ? e.InnerException : e);
				return null;
			}
		}

		static MethodInfo Find (Type type, string name, bool withValue)
		{
			if (methods.TryGetValue ((type, name, withValue), out MethodInfo found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == (withValue ? 1 : 0));
			methods [(type, name, withValue)] = found;
			return found;
		}

		// A script's exception is printed and the frame goes on, as Unity's console shows it.
		static void Report (Exception e) { Console.WriteLine ("exception: " + e); }
	}
}
