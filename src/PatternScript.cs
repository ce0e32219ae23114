/*
 * Holds a road section's end points. PatternManager places the next section at head.
 */
using UnityEngine;

public class PatternScript : MonoBehaviour {

	public Transform head;
	public Transform tail;
}
