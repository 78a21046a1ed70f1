/*
 * Runs the ball level through the host's engine loop, one xUnit fact each: a test loads scene 1
 * with Host.Load, sets axes or presses keys, runs Engine.Frame, sends contacts with Hit and Enter
 * and asserts on what is then in the scene. pj, rb and sc look the player up on every use, so they
 * follow the player of the latest load. Frames last 0.02 s unless Press shortens them, so 50
 * frames make one second of game time.
 */
using System.Linq;
using ProBuilder2.Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Host;
using static Scenes;

public class BallTests {
	static PJScript pj => player.GetComponent<PJScript> ();
	static Rigidbody rb => player.GetComponent<Rigidbody> ();
	static SphereCollider sc => player.GetComponent<SphereCollider> ();

	[Fact]
	public void AxesMoveAlongTheCameraFlattenedKeepingYVelocity () {
		Load (1);
		rig.transform.LookAt (player.transform);
		rb.velocity = new Vector3 (0, 3, 0);
		Input.SetAxis ("Horizontal", 1);
		Input.SetAxis ("Vertical", 1);
		Engine.Frame ();
		Assert.Equal (5, rb.velocity.x, 3);
		Assert.Equal (3, rb.velocity.y, 3);
		// The rig looks from (0, 5, -10) at the origin, so its forward is about (0, -0.447, 0.894)
		// and its right is (1, 0, 0); the expected z is 5 × 0.894 ≈ 4.47, while x gets the full 5.
		Assert.Equal (5 * Camera.main.transform.forward.z, rb.velocity.z, 3);
	}

	[Fact]
	public void JumpOncePerLandingLeavingMarksThatPastCapacityAreAllCleared () {
		Load (1);
		pj.capacidadCagada = 1;
		Input.SetAxis ("Jump", 1);
		Engine.Frame (5);
		// With radius 0.9, the sphere's min.y is the player's y minus 0.9; the mark is expected
		// 0.05 below that.
		Assert.Equal (sc.bounds.min.y - 0.05f, Assert.Single (Tagged ("cagada")).transform.position.y, 3);
		Engine.Frame (50);
		Assert.Equal (2, rb.velocity.y, 3);
		Hit (ground);
		// Nothing pulls the ball down, so the upward velocity of 2 stays; 100 frames after landing
		// it is still 2, and by 110 frames after landing a second jump has made it 4.
		Engine.Frame (100);
		Assert.Equal (2, rb.velocity.y, 3);
		Engine.Frame (10);
		Assert.Equal (4, rb.velocity.y, 3);
		Assert.Empty (Tagged ("cagada"));
	}

	[Fact]
	public void KeysOneAndTwoResizeAfterTheCooldownWithinBounds () {
		Load (1);
		ParticleSystem pe = player.GetComponent<ParticleSystem> ();
		Press (KeyCode.Alpha2);
		Assert.Equal (0.9f, sc.radius);
		Engine.Frame (101);
		Press (KeyCode.Alpha2);
		// One press of 2 adds 0.1 to the radius and, from 5 each, adds 0.32 to startLifetime and
		// 0.05 to startSpeed.
		Assert.Equal ((1f, 5.32f, 5.05f), (sc.radius, pe.startLifetime, pe.startSpeed));
		Engine.Frame (150);
		Press (KeyCode.Alpha1);
		Assert.Equal (1, sc.radius);
		Engine.Frame (60);
		Press (KeyCode.Alpha2);
		Assert.Equal (1, sc.radius);
		sc.radius = 0.3f;
		Engine.Frame (210);
		Press (KeyCode.Alpha1);
		Assert.Equal (0.2f, sc.radius, 3);
		Assert.Equal ((5f, 5f), (pe.startLifetime, pe.startSpeed));
		Engine.Frame (210);
		Press (KeyCode.Alpha1);
		Assert.Equal (0.2f, sc.radius, 3);
	}

	[Fact]
	public void AtFullRadiusABulletIsFiredEveryTwoSeconds () {
		Load (1);
		Engine.Frame (150);
		Assert.Empty (Tagged ("bullet"));
		sc.radius = 1;
		Engine.Frame ();
		Assert.Equal (player.transform.position.x + 2, Assert.Single (Tagged ("bullet")).transform.position.x);
		Engine.Frame (99);
		Assert.Single (Tagged ("bullet"));
		// The second bullet appears between 100 and 101 frames after the first, that is, after
		// about 2 s of game time.
		Engine.Frame (2);
		Assert.Equal (2, Tagged ("bullet").Length);
	}

	[Fact]
	public void KeyOSlowsTimeForSlowTimeAndWaitsThreeMoreForReuse () {
		Load (1);
		Engine.Frame (240);
		Press (KeyCode.O);
		Assert.Equal (1, Time.timeScale);
		Engine.Frame (20);
		Press (KeyCode.O);
		Assert.Equal ((0.3f, 10f), (Time.timeScale, pj.speed));
		// Frames keep 0.02 s at any timeScale, so 101 frames are 2.02 s, just past slowTime of 2.
		Engine.Frame (101);
		Assert.Equal ((1f, 5f), (Time.timeScale, pj.speed));
		Engine.Frame (200);
		Press (KeyCode.O);
		Assert.Equal (1, Time.timeScale);
		Engine.Frame (60);
		Press (KeyCode.O);
		Assert.Equal (0.3f, Time.timeScale);
	}

	[Fact]
	public void DieWallAndEndLoadSceneTwoAndGoEndSceneFour () {
		foreach ((string tag, int scene) in new[] { ("dieWall", 2), ("End", 2), ("goEnd", 4) }) {
			Load (1);
			Engine.Frame ();
			GameObject wall = new GameObject (tag, tag);
			Time.timeScale = 0.3f;
			if (tag == "dieWall") {
				Hit (wall);
			} else {
				Enter (wall);
			}
			Assert.Equal ((scene, 1f), (Application.loadedLevel, Time.timeScale));
		}
	}

	[Fact]
	public void TriggerOneShowsItsTextsOnceAndHidesThemAfterSpeedAlpha () {
		Load (1);
		Engine.Frame ();
		GameObject[] canvas = Tagged ("canvas");
		Assert.All (canvas, g => Assert.Equal (0, g.GetComponent<Graphic> ().alpha));
		Enter (trigger);
		Assert.Equal (new[] { "Welcome", "Reach the end" }, canvas.Skip (1).Select (g => g.GetComponent<Text> ().text));
		Engine.Frame (49);
		Assert.All (canvas, g => Assert.Equal (1, g.GetComponent<Graphic> ().alpha));
		Engine.Frame ();
		Enter (trigger);
		Assert.All (canvas, g => Assert.Equal (0, g.GetComponent<Graphic> ().alpha));
	}

	[Fact]
	public void RigGoesToThePointOfTheLastTriggerInRange () {
		Load (1);
		cameraFollow follow = rig.GetComponent<cameraFollow> ();
		follow.transforms = follow.transforms.Append (ground.transform).ToArray ();
		controllerCanvas canvas = Tagged ("GameController")[0].GetComponent<controllerCanvas> ();
		canvas.textos = Enumerable.Repeat (canvas.textos[0], 4).ToArray ();
		Engine.Frame ();
		Enter (trigger);
		Engine.Frame ();
		Enter (new GameObject ("4", "trueTrigger"));
		Enter (new GameObject ("Cube"));
		// The rig is expected at transforms[1] after 400 frames, 8 s, even though a trigger named
		// 4 and an untagged Cube are entered after the one named 1.
		Engine.Frame (400);
		Assert.InRange ((rig.transform.position - follow.transforms[1].position).magnitude, 0, 1);
	}

	[Fact]
	public void KeyLFreesTheCameraToPanZoomTurnAndComeBack () {
		Load (1);
		Press (KeyCode.L);
		Transform camera = rig.transform;
		Vector3 start = camera.position;
		Engine.Frame (20);
		Assert.Equal (start, camera.position);
		Assert.InRange ((camera.forward - (player.transform.position - camera.position).normalized).magnitude, 0, 0.01f);
		Input.SetAxis ("Mouse ScrollWheel", 0.5f);
		Engine.Frame ();
		Input.SetAxis ("Mouse ScrollWheel", 0);
		// The rig starts √125 ≈ 11.18 from the player at the origin; one frame of scroll 0.5 is
		// expected to bring it 1 nearer, to about 10.18.
		Assert.Equal (start.magnitude - 1, (camera.position - player.transform.position).magnitude, 2);
		// (0, 300) is the middle of the left edge of the 800 by 600 pixels the camera reports;
		// (400, 300), set by Load, is the centre.
		Input.mousePosition = new Vector3 (0, 300, 0);
		Engine.Frame ();
		Assert.True (camera.position.x > start.x);
		Engine.Frame (100);
		Input.mousePosition = new Vector3 (400, 300, 0);
		Engine.Frame (30);
		Assert.InRange ((camera.position - start).magnitude, 0, 0.1f);
	}

	[Fact]
	public void BulletFliesAndMeetsFourKindsOfWall () {
		Load (1);
		GameObject Shoot () {
			// The copy enters the scene with its components reset to unstarted, so the frame that
			// follows runs their Awake and Start before the velocity is read.
			GameObject shot = (GameObject)Object.Instantiate (pj.bullet, new Vector3 (), Quaternion.identity);
			Engine.Frame ();
			return shot;
		}
		GameObject bullet = Shoot ();
		Rigidbody body = bullet.GetComponent<Rigidbody> ();
		Assert.Equal (10, body.velocity.x);
		Hit (new GameObject ("wall", "rebotableWall"), bullet);
		Assert.Equal (-10, body.velocity.x);
		GameObject wall = new GameObject ("wall", "destroyableWall");
		Hit (wall, bullet);
		Assert.False (bullet.inScene || wall.inScene);
		bullet = Shoot ();
		Hit (ground, bullet);
		Assert.False (bullet.inScene);
		Time.timeScale = 0.3f;
		Hit (player, Shoot ());
		Assert.Equal ((2, 1f), (Application.loadedLevel, Time.timeScale));
	}

	[Fact]
	public void EnemyTurnsOnParedAndReloadsTheLevelOnThePlayer () {
		Load (1);
		Engine.Frame ();
		GameObject before = enemy;
		Rigidbody body = enemy.GetComponent<Rigidbody> ();
		Assert.Equal (2, body.velocity.z);
		Hit (new GameObject ("wall", "Pared"), enemy);
		Assert.Equal (-2, body.velocity.z);
		Time.timeScale = 0.3f;
		Hit (player, enemy);
		Assert.Equal ((1f, 1), (Time.timeScale, Application.loadedLevel));
		Assert.NotSame (before, enemy);
	}

	[Fact]
	public void HueCubeGivesEachSharedCornerItsOwnHue () {
		Load (1);
		Engine.Frame ();
		pb_Object cube = Tagged ("Untagged").Select (g => g.GetComponent<pb_Object> ()).Single (pb => pb != null);
		float[,] hues = { { 1, 0, 0 }, { 1, .75f, 0 }, { .5f, 1, 0 }, { 0, 1, .25f }, { 0, 1, 1 }, { 0, .25f, 1 }, { .5f, 0, 1 }, { 1, 0, .75f } };
		// The 24 vertices group by position into 8 corners, in the order each corner first
		// appears; the expected colours are full hues 45° apart, from red at 0° to (1, 0, 0.75) at
		// 315°.
		Assert.Equal (8, cube.sharedIndices.Length);
		for (int i = 0; i < 8; i++) {
			foreach (int n in cube.sharedIndices[i].array) {
				Color c = cube.colors[n];
				Assert.Equal ((hues[i, 0], hues[i, 1], hues[i, 2]), (c.r, c.g, c.b));
			}
		}
	}
}
