/*
 * Clears obstacles behind the player. When the player enters this trigger, children of parentGO
 * named ObstaclePattern or ObstaclePattern01 are destroyed. Children named ObstaclePattern04 to 06
 * are detached from parentGO instead.
 */
using UnityEngine;
using System.Linq;

public class PatternOffCollider : MonoBehaviour {

	public GameObject ZombieLeft ;
    public GameObject ZombieRight;
    public GameObject snowEffect;
    private GameObject[] gameObjects;	
    private GameObject[] gameObjectsLeft;
    private ZombieController[] zombieController;

    private GameObject patternName;
	public GameObject parentGO;
	// Use this for initialization
	void Start () {
	    // The name lookups replace whatever was assigned in the inspector.
	    ZombieLeft = GameObject.Find("ZombieLeft");
        ZombieRight = GameObject.Find("ZombieRight");
    }

	void OnTriggerEnter(Collider other) {
			switch(other.tag)
			{				
			     case "Player":
				    DeleteAllChildren();
				    break;
			}
	}

	void DeleteAllChildren() {
		// A copy of the children, since detaching a child while walking the transform skips the
		// next one.
		foreach(Transform child in parentGO.transform.Cast<Transform>().ToArray()) {
			// Destroy takes effect at the end of the frame, so the child can still be checked by
			// name below.
			if(child.gameObject.name == "ObstaclePattern" || child.gameObject.name =="ObstaclePattern01")
				Destroy(child.gameObject);
			
			// Setting parent to null moves these sets to the scene root, so they stay alive when
			// their section is reused.
			if(child.gameObject.name == "ObstaclePattern04" || child.gameObject.name =="ObstaclePattern05"||child.gameObject.name == "ObstaclePattern06")
				child.transform.parent = null;
		}
	}
} 
