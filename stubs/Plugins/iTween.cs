// Replacement for the iTween animation plug-in: linear MoveTo, ScaleTo, FadeTo and FadeFrom in scaled time.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One running tween, as a component on the tweened object: it dies with the object and runs only
/// while the object is active. After "delay" it takes the start value and moves linearly to the
/// target over "time" seconds of Time.deltaTime, lands exactly, sends "onComplete" to
/// "onCompleteTarget" (default: the tweened object) and removes itself. Keys are matched ignoring
/// case; numbers may be int, float or double; easing and "volume" are ignored.
/// </summary>
public class iTween : MonoBehaviour
{
	enum Kind { Move, Scale, Fade }

	const float Epsilon = 0.0001f;

	Kind kind;
	Hashtable args;
	float delay, time, elapsed;
	bool started, fromGiven;
	// Channel x is the alpha of a fade.
	bool hasX, hasY;
	float fromX, fromY, toX, toY;

	/// <summary>Key/value pairs to a Hashtable.</summary>
	public static Hashtable Hash (params object[] args)
	{
		if (args.Length % 2 != 0)
			throw new ArgumentException ("iTween.Hash needs key/value pairs");
		Hashtable hash = new Hashtable (args.Length / 2);
		for (int i = 0; i < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	/// <summary>Moves "x" and/or "y" of transform.position.</summary>
	public static void MoveTo (GameObject target, Hashtable args)
	{
		Launch (target, args, Kind.Move);
	}

	/// <summary>Scales "x" and/or "y" of transform.localScale.</summary>
	public static void ScaleTo (GameObject target, Hashtable args)
	{
		Launch (target, args, Kind.Scale);
	}

	/// <summary>Fades the object's alpha to "alpha".</summary>
	public static void FadeTo (GameObject target, Hashtable args)
	{
		Launch (target, args, Kind.Fade);
	}

	/// <summary>
	/// Sets the object's alpha to "a" at once, then after the delay fades back to the alpha it had.
	/// </summary>
	public static void FadeFrom (GameObject target, Hashtable args)
	{
		iTween tween = Launch (target, args, Kind.Fade);
		if (!tween.hasX)
			return;
		tween.fromGiven = true;
		tween.fromX = tween.toX;
		tween.toX = GetAlpha (target);
		SetAlpha (target, tween.fromX);
	}

	static iTween Launch (GameObject target, Hashtable args, Kind kind)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.kind = kind;
		tween.args = args ?? new Hashtable ();
		tween.delay = Number (tween.args, "delay", 0);
		tween.time = Number (tween.args, "time", 1);
		if (kind == Kind.Fade) {
			string key = Arg (tween.args, "alpha") != null ? "alpha" : "a";
			tween.hasX = Arg (tween.args, key) != null;
			tween.toX = Number (tween.args, key, 0);
		} else {
			tween.hasX = Arg (tween.args, "x") != null;
			tween.hasY = Arg (tween.args, "y") != null;
			tween.toX = Number (tween.args, "x", 0);
			tween.toY = Number (tween.args, "y", 0);
		}
		return tween;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		if (elapsed + Epsilon < delay)
			return;
		if (!started) {
			started = true;
			if (!fromGiven)
				TakeStart ();
		}
		float t = time <= 0 ? 1 : (elapsed - delay) / time;
		if (t > 1 - Epsilon)
			t = 1;
		Apply (t);
		if (t >= 1)
			Complete ();
	}

	// The position for a move, the scale for a scale.
	Vector3 Current {
		get { return kind == Kind.Move ? transform.position : transform.localScale; }
		set {
			if (kind == Kind.Move)
				transform.position = value;
			else
				transform.localScale = value;
		}
	}

	void TakeStart ()
	{
		if (kind == Kind.Fade) {
			fromX = GetAlpha (gameObject);
			return;
		}
		fromX = Current.x;
		fromY = Current.y;
	}

	void Apply (float t)
	{
		if (kind == Kind.Fade) {
			if (hasX)
				SetAlpha (gameObject, Lerp (fromX, toX, t));
			return;
		}
		Vector3 value = Current;
		if (hasX)
			value.x = Lerp (fromX, toX, t);
		if (hasY)
			value.y = Lerp (fromY, toY, t);
		Current = value;
	}

	void Complete ()
	{
		Destroy (this);
		string method = Arg (args, "onComplete") as string;
		if (method == null)
			return;
		GameObject receiver = Arg (args, "onCompleteTarget") as GameObject;
		if (ReferenceEquals (receiver, null))
			receiver = gameObject;
		if (receiver != null)
			receiver.SendMessage (method);
	}

	static float Lerp (float from, float to, float t)
	{
		return t >= 1 ? to : from + (to - from) * t;
	}

	/// <summary>The alpha of the object's GUITexture, else its SpriteRenderer, else its material.</summary>
	static float GetAlpha (GameObject target)
	{
		GUITexture texture = target.guiTexture;
		if (texture != null)
			return texture.color.a;
		SpriteRenderer sprite = target.GetComponent<SpriteRenderer> ();
		if (sprite != null)
			return sprite.color.a;
		Renderer renderer = target.GetComponent<Renderer> ();
		if (renderer != null && renderer.material != null)
			return renderer.material.color.a;
		return 1;
	}

	static void SetAlpha (GameObject target, float alpha)
	{
		GUITexture texture = target.guiTexture;
		if (texture != null) {
			Color color = texture.color;
			color.a = alpha;
			texture.color = color;
			return;
		}
		SpriteRenderer sprite = target.GetComponent<SpriteRenderer> ();
		if (sprite != null) {
			Color color = sprite.color;
			color.a = alpha;
			sprite.color = color;
			return;
		}
		Renderer renderer = target.GetComponent<Renderer> ();
		if (renderer != null && renderer.material != null) {
			Color color = renderer.material.color;
			color.a = alpha;
			renderer.material.color = color;
		}
	}

	static object Arg (Hashtable args, string key)
	{
		foreach (DictionaryEntry entry in args) {
			string name = entry.Key as string;
			if (name != null && string.Equals (name, key, StringComparison.OrdinalIgnoreCase))
				return entry.Value;
		}
		return null;
	}

	static float Number (Hashtable args, string key, float fallback)
	{
		object value = Arg (args, key);
		return value == null ? fallback : Convert.ToSingle (value);
	}
}
