/*
 * Advances the road to its next section when the player's collider enters this trigger.
 */
using UnityEngine;

public class PatternController : MonoBehaviour {

	// Use this for initialization
	void Start () {		
	
	}

	void OnTriggerEnter(Collider other) {
			switch(other.tag)
			{
			case "Player":
				PatternManager.SharedInstance.setNextPattern();
				break;
			}
	}
}
