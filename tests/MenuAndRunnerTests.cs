/*
 * Runs the menu and the runner level through the same host loop: each test loads a scene with
 * Host.Load, runs frames, sends contacts and asserts on texts, tagged objects, the player's
 * rigidbody and the loaded level. The map property finds the first object tagged GameController on
 * each use, which in scene 3 is the map generator.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Host;
using static Scenes;

public class MenuAndRunnerTests {
	static Rigidbody rb => player.GetComponent<Rigidbody> ();
	static GameObject map => Tagged ("GameController")[0];

	[Fact]
	public void MenuShowsTheSavedRecordAndNeedsNoText () {
		PlayerPrefs.SetFloat ("record", 12.5f);
		Load (0);
		Engine.Frame ();
		Assert.Equal ("12.5", text.text);
		Load (0);
		UnityEngine.Object.Destroy (text.gameObject);
		// The record text is removed before the menu's first frame; the test passes as long as
		// that frame throws nothing.
		Engine.Frame ();
	}

	[Fact]
	public void MenuButtonsLoadTheirScenes () {
		Load (0);
		menu.OnStartClick ();
		Assert.Equal (1, Application.loadedLevel);
		menu.OnRunnerClick ();
		Assert.Equal (3, Application.loadedLevel);
		menu.OnBackClick ();
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void MapPlacesAnObstacleRowAndAPickupEverySeparation () {
		Load (3);
		Engine.Frame ();
		Vector3[] rows = Tagged ("dieWall").Concat (Tagged ("forwardContinuous")).Select (g => g.transform.position).OrderBy (p => -p.z).ToArray ();
		Vector3[] pickups = Tagged ("points").Select (g => g.transform.position).ToArray ();
		// Nine obstacle rows are expected at x 17 and z from -10 to -90, one per separation of 10
		// over a map 100 long, with each pickup 5 further on at y 1.5.
		Assert.Equal (Enumerable.Range (1, 9).Select (i => (17f, -10f * i)), rows.Select (p => (p.x, p.z)));
		Assert.Equal (Enumerable.Range (1, 9).Select (i => (1.5f, -10f * i - 5)), pickups.Select (p => (p.y, p.z)));
		// Pickup x is random, so 30 fresh loads check that it stays between -16 and 14.
		for (int run = 0; run < 30; run++) {
			Load (3);
			Engine.Frame ();
			Assert.All (Tagged ("points"), g => Assert.InRange (g.transform.position.x, -16, 14));
		}
	}

	[Fact]
	public void TimerCountsSecondsAndAPickupAddsFiveOnce () {
		Load (3);
		Engine.Frame (110);
		Assert.Equal ("2", text.text);
		GameObject pickup = Tagged ("points")[0];
		Enter (pickup);
		Engine.Frame ();
		Assert.Equal ("7", text.text);
		Assert.False (pickup.inScene);
	}

	[Fact]
	public void RunnerRunsAlongTheCameraSteersAndUsesItsPowers () {
		Load (3);
		Engine.Frame ();
		Assert.Equal (-10, rb.velocity.z, 3);
		Input.SetAxis ("Horizontal", 1);
		Input.SetAxis ("Vertical", 1);
		Engine.Frame ();
		Assert.Equal ((-10, 10), (MathF.Round (rb.velocity.x, 3), MathF.Round (rb.velocity.y, 3)));
		Engine.Frame (100);
		Press (KeyCode.Alpha2);
		Assert.Equal (1, player.GetComponent<SphereCollider> ().radius);
		Engine.Frame (150);
		Assert.NotEmpty (Tagged ("bullet"));
		Press (KeyCode.O);
		Assert.Equal (0.3f, Time.timeScale);
	}

	[Fact]
	public void WallsPushBackAndEndTheRunSavingTheRecordFirst () {
		Load (3);
		Engine.Frame (60);
		foreach (float x in new[] { 3f, -3f }) {
			player.transform.position = new Vector3 (x, 0, 0);
			Hit (new GameObject ("wall", "forwardContinuous"));
			Engine.Frame ();
			// Each push is expected to move the player 2 towards x = 0: from 3 to 1, and from -3
			// to -1.
			Assert.Equal (x - 2 * Math.Sign (x), player.transform.position.x, 3);
		}
		float timer = map.GetComponent<createMapScript> ().getTimer ();
		float recordAtLoad = -1;
		// Swapping the scene builder reads PlayerPrefs as the reload starts, so the assert proves
		// the record was saved before the load.
		SceneManager.sceneLoaded = index => recordAtLoad = PlayerPrefs.GetFloat ("record");
		Time.timeScale = 0.3f;
		Hit (new GameObject ("wall", "dieWall"));
		Assert.Equal ((timer, 3, 1f), (recordAtLoad, Application.loadedLevel, Time.timeScale));
		Load (3);
		Time.timeScale = 0.3f;
		Enter (new GameObject ("end", "End"));
		Assert.Equal ((2, 1f), (Application.loadedLevel, Time.timeScale));
	}

	[Fact]
	public void RunnerCameraFollowsOnlyInZ () {
		Load (3);
		Input.SetAxis ("Horizontal", 1);
		Input.SetAxis ("Vertical", 1);
		Engine.Frame (50);
		Vector3 camera = Camera.main.transform.position;
		Assert.Equal ((0f, 0f, 10f), (camera.x, camera.y, MathF.Round (camera.z - player.transform.position.z, 3)));
	}

	[Fact]
	public void GizmosOutlineTheMapBehindTheGenerator () {
		Load (3);
		TextWriter console = Console.Out;
		StringWriter drawn = new StringWriter ();
		Console.SetOut (drawn);
		map.SendMessage ("OnDrawGizmos", null);
		Console.SetOut (console);
		// The outline is centred on z = -50, half the map's length of 100, and sized 40 by 1 by
		// 100 from sizeMapX and sizeMapY.
		Assert.Equal ("wire cube at (0.00, 1.00, -50.00) size (40.00, 1.00, 100.00)", drawn.ToString ().Trim ());
	}
}
