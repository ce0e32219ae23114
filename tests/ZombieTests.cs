/*
 * Checks zombies in the race: knocked down by the truck and getting up, shot and sinking, and the
 * fire buttons of an armed vehicle. A zombie's state is read from its Animator bools, its
 * BoxCollider and its height. Any searches all engine objects by name to see whether spawned
 * effects or bullets exist.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ZombieTests : GameTest
{
	static int Kills { get { return InGameController.SharedInstance.ZombieHitCount; } }

	static bool Bool (GameObject zombie, string name) { return zombie.GetComponent<Animator> ().GetBool (name); }

	static bool Any (string name) { return Engine.Objects.Any (o => o.name == name); }

	[Fact]
	public void TruckKnocksDownAZombieThatGetsUpTenSecondsLater ()
	{
		Boot ("isFirstTime=1");
		// No zombie sound plays during the 3.1 s intro.
		Assert.DoesNotContain ("ZOMBIE", Run ("load InGame", "wait 3.1"));
		GameObject zombie = Obj ("ObstaclePattern/ZombieMale");
		// Every active zombie body uses one of the two male materials.
		Assert.All (Engine.Objects.Where (o => o.name == "zombi-male_v1" && o.activeInHierarchy),
			body => Assert.Contains (body.GetComponent<Renderer> ().material?.name, new[] { "Male1", "Male2" }));

		string heard = Run ("wait 0.3");
		Assert.Single (Regex.Matches (heard, "play MainCamera: ZOMBIE"));   // one groan as it comes near
		Assert.Contains ("play MainCamera: CAR_HIT2 once", heard);
		// Exactly one of the two hit animations is chosen.
		Assert.True (Bool (zombie, "isHit1") ^ Bool (zombie, "isHit2"));
		Assert.False (zombie.GetComponent<BoxCollider> ().enabled);
		GameObject smash = Obj ("HitSmash(Clone)");
		// The smash spawns 12 above the zombie, and the +5 point display sits 7 up and 20 back
		// from it.
		Assert.Equal (zombie.transform.position.y + 12, smash.transform.position.y);
		Assert.Equal (1, Kills);
		Assert.True (Obj ("PointController").activeSelf);
		Assert.Equal (zombie.transform.position + new Vector3 (0, 7, -20), InGameController.SharedInstance.pointPosition);
		Run ("wait 0.1");
		// The label floats up from the zombie's point, GUI y counting down from the top.
		Rect label = Engine.LabelRects [Engine.Labels.IndexOf ("+5")];
		// The point's screen y is flipped to GUI's top-down axis, and the label's y must lie 3 to
		// 23 px beyond it.
		Assert.InRange (label.y - (Screen.height - Camera.main.WorldToScreenPoint (InGameController.SharedInstance.pointPosition).y), 3, 23);
		Assert.Equal ("KILLED : 1", Text ("KILLED"));
		Run ("wait 0.4");
		// The point display hides within 0.5 s of the kill.
		Assert.False (Obj ("PointController").activeSelf);

		// Swerving into a wreck stops the car before the section's end clears the zombie away.
		Run ("tilt 1", "wait 9.2");
		Assert.True (InGameController.SharedInstance.isGameOver);
		Assert.False (zombie.GetComponent<BoxCollider> ().enabled);
		// About 10 s after the hit the collider returns, the hit flags clear and the zombie stands
		// at y 0.
		Run ("wait 0.3");
		Assert.True (zombie.GetComponent<BoxCollider> ().enabled);
		Assert.False (Bool (zombie, "isHit1") || Bool (zombie, "isHit2"));
		Assert.Equal (0f, zombie.transform.position.y);
	}

	[Fact]
	public void BulletSinksAZombieForTwentySeconds ()
	{
		Boot ("isFirstTime=1");
		// Right tilt keeps the car off this zombie, so only the bullet hits it.
		Run ("load InGame", "tilt 1");   // the car swerves past it into a wreck
		GameObject zombie = Obj ("ObstaclePattern/ZombieMale");
		// An object tagged bullet with a collider at the zombie's position counts as a shot.
		var bullet = new GameObject ("Bullet");
		bullet.tag = "bullet";
		bullet.AddComponent<BoxCollider> ();
		bullet.transform.position = zombie.transform.position;
		Run ("wait 0.1");
		Object.Destroy (bullet);
		Assert.True (Bool (zombie, "isShoot1") ^ Bool (zombie, "isShoot2"));
		Assert.True (Any ("BloodSplat(Clone)"));
		Assert.Equal (1, Kills);
		// A shot zombie drops to y -5 with its collider still on, and rises between 19.7 and 20.1
		// s later with its shoot flags cleared.
		Assert.Equal (-5f, zombie.transform.position.y);
		Assert.True (zombie.GetComponent<BoxCollider> ().enabled);

		Run ("wait 19.7");
		Assert.Equal (-5f, zombie.transform.position.y);
		Run ("wait 0.4");
		Assert.Equal (0f, zombie.transform.position.y);
		Assert.False (Bool (zombie, "isShoot1") || Bool (zombie, "isShoot2"));
	}

	[Fact]
	public void FireButtonsOfAnArmedTruckLaunchBulletsWhileTheRaceRuns ()
	{
		// Car2=1 owns the second vehicle, so one right step and Play race with it; a fire tap
		// during the intro spawns no bullet.
		Boot ("isFirstTime=1", "Car2=1");
		Run ("load Upgrade", "wait 1.5", "tap BTN_RIGHT", "wait 0.7", "tap BTN_PLAY", "wait 2.5", "tapat 118 137");
		Assert.Equal ("InGame", Application.loadedLevelName);
		Assert.False (Any ("BulletLeft(Clone)"));
		Run ("wait 3.2");
		// Each side's button plays the missile sound, spawns its bullet at ShootZombie and shows a
		// muzzle flash that is off again within 0.3 s.
		Assert.Contains ("play ShootZombie: MISSILE_CAR once", Run ("tapat 118 137"));
		Assert.Equal (Obj ("ShootZombie").transform.position, Obj ("BulletLeft(Clone)").transform.position);
		Assert.True (Obj ("MuzzleLeft").activeSelf);
		Assert.Contains ("play ShootZombie: MISSILE_CAR once", Run ("tapat 1168 137"));
		Assert.Equal (Obj ("ShootZombie").transform.position, Obj ("BulletRight(Clone)").transform.position);
		Assert.True (Obj ("MuzzleRight").activeSelf);
		Run ("wait 0.3");
		Assert.False (Obj ("MuzzleLeft").activeSelf || Obj ("MuzzleRight").activeSelf);
	}

	[Fact]
	public void FirstTruckHasNoFireButtons ()
	{
		Boot ("isFirstTime=1");
		// Without a right step the first vehicle races, and tapping the fire-button positions
		// plays nothing and spawns no bullets.
		Run ("load Upgrade", "wait 1.5", "load InGame", "wait 3.2");
		Assert.DoesNotContain ("MISSILE_CAR", Run ("tapat 118 137", "tapat 1168 137"));
		Assert.False (Any ("BulletLeft(Clone)") || Any ("BulletRight(Clone)"));
	}
}
