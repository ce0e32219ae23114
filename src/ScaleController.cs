using UnityEngine;

/// <summary>
/// Maps the 1280x800 reference layout to the screen: x and widths scale by Screen.width / 1280,
/// y and heights by Screen.height / 800.
/// </summary>
public static class ScaleController {

	public static Rect scaledRect (float x, float y, float w, float h) {
		float scaleX = Screen.width / 1280f;
		float scaleY = Screen.height / 800f;
		return new Rect (x * scaleX, y * scaleY, w * scaleX, h * scaleY);
	}

	public static Rect scaledRect (Rect rect) {
		return scaledRect (rect.x, rect.y, rect.width, rect.height);
	}

	/// <summary>
	/// Lets OnGUI code draw in reference coordinates.
	/// </summary>
	public static void setGUIScale () {
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / 1280f, Screen.height / 800f, 1));
	}
}
