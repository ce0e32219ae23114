/*
 * Controls one zombie's look, groans and reactions to hits. Start picks one of two materials at
 * random and passes the same index to the Animator as "isOne". Update measures the distance to the
 * camera's target and asks getSound for a groan when that target comes in range. A trigger contact
 * from the player or a bullet sets a hit or shot animation flag, spawns an effect, adds to the
 * shared hit count and schedules goToIdleState, which clears the flags and restores the collider
 * and ground height.
 */
using UnityEngine;

public class AnimController : MonoBehaviour {
	public Animator anim;
	public Material[] ZombieTexture;
	public bool isAddRigidBody;

	/// <summary>
	/// Filled lazily by SharedInstance; with several zombies in the scene, FindObjectOfType returns
	/// just one of them.
	/// </summary>
	private static AnimController _instance = null;
	public static AnimController SharedInstance{
		get{
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(AnimController)) as AnimController;
			}
			return _instance;
		}
	}
	
	void Start () {
		anim = GetComponent<Animator>();

		// The integer overload of Random.Range excludes its upper bound, so variant is 0 or 1, a
		// valid index into the two-element array.
		int variant = Random.Range (0, 2);
		ZombieTexture = new Material[2];
		ZombieTexture[0] = Resources.Load("Materials/Male1") as Material;
		ZombieTexture[1] = Resources.Load("Materials/Male2") as Material;
		transform.Find ("zombi-male_v1").GetComponent<Renderer>().material = ZombieTexture[variant];
		anim.SetInteger ("isOne", variant);
	}

	private float pos;
	private bool isGroaning;

	void Update () {
		if (Application.loadedLevelName == "InGame") {
			// Runs every frame, but a random groan is requested only on the frame the target comes
			// within 20 units.
			float distance = Vector3.Distance (CameraMove.SharedInstance.Target.transform.position, transform.position);
			if (distance < 20 && InGameController.SharedInstance.isStartGame && !InGameController.SharedInstance.isGameOver) {
				if (!isGroaning)
					getSound();
				// Set after the check so the groan plays once per approach; moving beyond 20
				// units, or game over, clears it and lets the next approach groan again.
				isGroaning = true;
			} else {
				isGroaning = false;
			}		
		}
	}

	public void getSound(){
		// The integer range is 1 to 7 inclusive, so every case below can be picked.
		int zsound = Random.Range (1, 8);
		switch (zsound) {
		case 1:
			SoundManager.playSound (SOUND_CLIP.ZOMBIE1, Camera.main.transform, 1f, false);
			break;
		case 2:
			SoundManager.playSound (SOUND_CLIP.ZOMBIE2, Camera.main.transform, 1f, false);
			break;
		case 3:
			SoundManager.playSound (SOUND_CLIP.ZOMBIE3, Camera.main.transform, 1f, false);
			break;
		case 4:
			SoundManager.playSound (SOUND_CLIP.ZOMBIE4, Camera.main.transform, 1f, false);
			break;
		case 5:
			SoundManager.playSound (SOUND_CLIP.ZOMBIE5, Camera.main.transform, 1f, false);
			break;
		case 6:
			SoundManager.playSound (SOUND_CLIP.ZOMBIE6, Camera.main.transform, 1f, false);
			break;
		case 7:
			SoundManager.playSound (SOUND_CLIP.ZOMBIE7, Camera.main.transform, 1f, false);
			break;
		}
	}

	void OnTriggerEnter (Collider other){
		if (other.gameObject.tag == "Player") {
			// Yields 1 or 2 with equal odds; 1 selects isHit1, 2 selects isHit2.
			int animState = Random.Range(1,3);
			if (animState == 1) {
				anim.SetBool ("isHit1", true);
			} else {
				anim.SetBool ("isHit2", true);
			}
			// Stops further player contacts from hitting this zombie again until goToIdleState
			// re-enables the collider ten seconds later.
			GetComponent<BoxCollider>().enabled = false;
			// The smash effect spawns 12 units above the zombie and the coin point 5 lower; for a
			// zombie at y 0 that gives 12 and 7.
			pos = transform.position.y + 12;
			Instantiate(Resources.Load ("PREFABS/HitSmash"), 
			                               new Vector3(transform.position.x, pos, transform.position.z-2), 
			                               Quaternion.identity);

			if (!InGameController.SharedInstance.isGameOver) {
				InGameController.SharedInstance.pointPosition = new Vector3 (transform.position.x, pos - 5, transform.position.z - 20);
				InGameController.SharedInstance.coinEffect.SetActive (true);				
			}

			InGameController.SharedInstance.ZombieHitCount ++;
			int zsound = Random.Range(0,2);
			bool isCoin = System.Convert.ToBoolean(zsound);

			if (!InGameController.SharedInstance.isGameOver) {
				SoundManager.playSound (SOUND_CLIP.CAR_HIT2, Camera.main.transform, 1f, false);
			}
			Invoke ("goToIdleState", 10f);
		}
		if (other.gameObject.tag == "bullet") {
			int animState = Random.Range(1,3);
			if (animState == 1) {
				anim.SetBool ("isShoot1", true);
			} else {
				anim.SetBool ("isShoot2", true);
			}
			Instantiate(Resources.Load ("PREFABS/BloodSplat"), 
			                               new Vector3(transform.position.x, transform.position.y+12, transform.position.z-2), 
			                               Quaternion.identity);
			InGameController.SharedInstance.ZombieHitCount ++;
			// Sinks the shot zombie to y -5; goToIdleState lifts it back to 0 twenty seconds
			// later.
			transform.position = new Vector3 (transform.position.x, -5.0f, transform.position.z);
			Invoke ("goToIdleState", 20f);
		}
	}
	
	void goToIdleState(){
		if (!GetComponent<BoxCollider>().enabled) {
			GetComponent<BoxCollider>().enabled = true;
		}
		anim.SetInteger ("Nostate", 1);
		// Clearing all four flags lets either the hit or the shot branch play its animation again
		// on the next contact.
		anim.SetBool ("isHit1", false);
		anim.SetBool ("isHit2", false);
		anim.SetBool ("isShoot1", false);
		anim.SetBool ("isShoot2", false);
		transform.position = new Vector3 (transform.position.x, 0.0f, transform.position.z);
		int variant = Random.Range (0, 2);
		anim.SetInteger ("isOne", variant);
	}

	void OnTriggerExit(Collider other) {
	}
}
