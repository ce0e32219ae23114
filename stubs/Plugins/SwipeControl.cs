// Replacement for the SwipeControl plug-in: a horizontal drag inside a screen rect steps a value between 0 and maxValue.
using System;
using UnityEngine;

/// <summary>
/// A drag that starts inside the mouse rect moves the current value by -dx / partWidth while the
/// button is held; on release the value snaps to the nearest whole number within 0..maxValue.
/// smoothValue eases toward the current value every frame.
/// </summary>
public class SwipeControl : MonoBehaviour
{
	const float Ease = 0.2f;
	const float Landing = 0.001f;

	private static SwipeControl _instance = null;

	/// <summary>The scene's SwipeControl, or a new GameObject "SwipeControl" with one.</summary>
	public static SwipeControl Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType (typeof(SwipeControl)) as SwipeControl;
				if (_instance == null)
					_instance = new GameObject ("SwipeControl").AddComponent<SwipeControl> ();
			}
			return _instance;
		}
	}

	/// <summary>When false, Start calls Setup.</summary>
	public bool skipAutoSetup;
	/// <summary>Kept for the callers; clicking the rect's edges is not supported.</summary>
	public bool clickEdgeToSwitch;
	public int NumberOfLevel;
	public int maxValue;
	/// <summary>Screen pixels of drag per whole step of the value.</summary>
	public float partWidth;
	public float smoothValue;

	Rect mouseRect;
	float currentValue;
	bool dragging;
	float dragStartX, dragStartValue;

	/// <summary>The rect where a drag may start, in GUI coordinates (y runs top-down).</summary>
	public void SetMouseRect (Rect rect)
	{
		mouseRect = rect;
	}

	/// <summary>Snaps the value into 0..maxValue and puts smoothValue on it.</summary>
	public void Setup ()
	{
		currentValue = Snap (currentValue);
		smoothValue = currentValue;
	}

	void Start ()
	{
		if (!skipAutoSetup)
			Setup ();
	}

	void Update ()
	{
		Vector2 mouse = new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		if (Input.GetMouseButtonDown (0) && mouseRect.Contains (mouse)) {
			dragging = true;
			dragStartX = mouse.x;
			dragStartValue = currentValue;
		}
		if (dragging) {
			if (partWidth > 0)
				currentValue = dragStartValue - (mouse.x - dragStartX) / partWidth;
			bool released = Input.GetMouseButtonUp (0) || (!Input.GetMouseButton (0) && !Input.GetMouseButtonDown (0));
			if (released) {
				dragging = false;
				currentValue = Snap (currentValue);
			}
		}
		smoothValue += (currentValue - smoothValue) * Ease;
		if (Math.Abs (currentValue - smoothValue) < Landing)
			smoothValue = currentValue;
	}

	float Snap (float value)
	{
		return Math.Max (0, Math.Min (maxValue, (float)Math.Round (value)));
	}
}
