// The host: does the engine's part. It builds the objects of each scene as Unity would load them, runs
// frames, sets input and delivers the contacts that physics would; the scripts do the rest.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ProBuilder2.Common;
using ProBuilder2.Examples;
using static Scenes;
using static UnityEngine.MonoBehaviour;

// Build runs inside every LoadScene, including those the scripts make, so after each load of scene
// 0, 1 or 3 the fields of Scenes point at that scene's new objects.
SceneManager.sceneLoaded = Build;
SceneManager.LoadScene (0);
Engine.Frame ();
print ("Menu record: " + text.text);
menu.OnStartClick ();

// Axes keep their value until set again, and nothing here resets them, so steering right and
// jumping go on into the runner level too.
Input.SetAxis ("Horizontal", 1);
Input.SetAxis ("Jump", 1);
Engine.Frame (50);
// Tagged finds only objects in the scene, so the cagada prefab is not counted, since it is kept
// out of the scene; only copies of it are.
print ("Ball rolled and jumped to " + player.transform.position + ", jump marks: " + Tagged ("cagada").Length);
// Nothing detects contacts, so the landing on the ground is sent by hand.
Hit (ground);
Engine.Frame (100);
Press (KeyCode.Alpha2);
print ("Ball radius: " + player.GetComponent<SphereCollider> ().radius);
Engine.Frame (101);
// Scene order is creation order, so [0] is the oldest bullet still in the scene; with none fired,
// the index throws.
GameObject bullet = Tagged ("bullet")[0];
print ("Bullet fired, now at " + bullet.transform.position);
Hit (ground, bullet);
Enter (trigger);
foreach (GameObject g in Tagged ("canvas")) {
	// The Panel has an Image and no Text, so its text prints empty through ?. while its alpha
	// comes from the Graphic base.
	print ($"Canvas {g.name}: '{g.GetComponent<Text> ()?.text}', alpha {g.GetComponent<Graphic> ().alpha}");
}
Press (KeyCode.O);
print ("Time scale: " + Time.timeScale);
// 150 frames are 3 s of game time, because frames keep 0.02 s whatever Time.timeScale is.
Engine.Frame (150);
print ("Time scale: " + Time.timeScale + ", camera rig at " + rig.transform.position);
Press (KeyCode.L);
Input.mousePosition = new Vector3 ();
Engine.Frame (5);
print ("Free camera rig at " + rig.transform.position);
// The pb_Object sits on an untagged object, so it is picked as the first untagged object carrying
// one; First throws if there is none.
pb_Object cube = Tagged ("Untagged").Select (g => g.GetComponent<pb_Object> ()).First (pb => pb != null);
print ("Hue cube colours: " + string.Join (" ", cube.sharedIndices.Select (shared => cube.colors[shared.array[0]]).Select (c => $"({c.r:F2} {c.g:F2} {c.b:F2})")));

// menu still holds the scene-0 component, which is now out of the scene; a direct call still
// reaches it, and the menu test expects it to load scene 3.
menu.OnRunnerClick ();
Engine.Frame (100);
print ("Runner timer: " + text.text + ", runner at " + player.transform.position);
Enter (Tagged ("points")[0]);
Engine.Frame ();
print ("Runner timer after a pickup: " + text.text);
Hit (new GameObject ("Wall", "dieWall"));
menu.OnBackClick ();
Engine.Frame ();
print ("Menu record: " + text.text);

// The objects of scenes 0 (menu), 1 (ball level) and 3 (runner); scenes 2 and 4 are end screens with none.
public static class Scenes {
	/// <summary>
	/// They keep the objects of the scene Build made last; a load does not clear them, so after
	/// scene 2 or 4 they point at objects no longer in the scene.
	/// </summary>
	public static menuController menu;
	public static Text text;
	public static GameObject player, ground, rig, trigger, enemy;

	public static void Build (int index) {
		if (index == 0) {
			menu = new GameObject ("Menu").AddComponent<menuController> ();
			text = new GameObject ("Record", "text").AddComponent<Text> ();
		} else if (index == 1) {
			Ball ();
		} else if (index == 3) {
			Runner ();
		}
	}
	public static GameObject[] Tagged (string tag) => GameObject.FindGameObjectsWithTag (tag);
	// Presses at 100 frames a second: the key is down in a frame with no physics step, the next has one.
	public static void Press (KeyCode key) {
		Input.Press (key);
		Engine.Frame (2, 0.01f);
	}
	// What physics would deliver: a collision with other, to the player unless another is named, or other's trigger.
	public static void Hit (GameObject other, GameObject to = null) => (to ?? player).SendMessage ("OnCollisionEnter", new Collision { gameObject = other });
	public static void Enter (GameObject other) => player.SendMessage ("OnTriggerEnter", other.GetComponent<Collider> () ?? other.AddComponent<Collider> ());

	/// <summary>
	/// The script T is added last, after the rigidbody, collider and particle system; the radius of
	/// 0.9 is below the 1 at which the bullet test sees firing start.
	/// </summary>
	static T Player<T> () where T : Component, new() {
		player = new GameObject ("Player", "Player");
		player.AddComponent<Rigidbody> ();
		player.AddComponent<SphereCollider> ().radius = 0.9f;
		player.AddComponent<ParticleSystem> ();
		return player.AddComponent<T> ();
	}
	/// <summary>
	/// The tag equals the name; copies made by Instantiate enter the scene with that tag, while the
	/// prefab itself stays out of it.
	/// </summary>
	static GameObject Prefab (string name) {
		GameObject prefab = new GameObject (name, name, null, true);
		prefab.AddComponent<Collider> ();
		return prefab;
	}
	static GameObject Bullet () {
		GameObject bullet = Prefab ("bullet");
		bullet.AddComponent<Rigidbody> ();
		bullet.AddComponent<moveAlone> ();
		return bullet;
	}
	static void Ball () {
		ground = new GameObject ("Ground", "Plane");
		PJScript pj = Player<PJScript> ();
		pj.speed = 5;
		pj.slowTime = 2;
		pj.bullet = Bullet ();
		pj.cagadaSalto = Prefab ("cagada");
		rig = new GameObject ("CameraRig");
		rig.transform.position = new Vector3 (0, 5, -10);
		// As a child at the rig's origin, the camera moves and turns with the rig, so Camera.main
		// follows whatever cameraFollow does to the rig.
		new GameObject ("Main Camera", "MainCamera", rig.transform).AddComponent<Camera> ();
		cameraFollow follow = rig.AddComponent<cameraFollow> ();
		follow.target = player.transform;
		follow.transforms = new[] { new Vector3 (0, 5, -10), new Vector3 (10, 5, 0), new Vector3 (0, 5, 10) }.Select (p => {
			Transform point = new GameObject ("CameraPoint").transform;
			point.position = p;
			point.LookAt (player.transform);
			return point;
		}).ToArray ();
		controllerCanvas canvas = new GameObject ("Controller", "GameController").AddComponent<controllerCanvas> ();
		canvas.speedAlpha = 1;
		canvas.textos = new[] { new controllerCanvas.textoUnoyDos { texto1 = "Welcome", texto2 = "Reach the end" } };
		new GameObject ("Panel", "canvas").AddComponent<Image> ();
		new GameObject ("Title", "canvas").AddComponent<Text> ();
		new GameObject ("Hint", "canvas").AddComponent<Text> ();
		trigger = new GameObject ("1", "trueTrigger");
		enemy = new GameObject ("Enemy");
		enemy.transform.position = new Vector3 (5, 0, 0);
		enemy.AddComponent<Rigidbody> ();
		enemy.AddComponent<enemieScript> ().speed = 2;
		new GameObject ("HueCube").AddComponent<HueCube> ();
	}
	static void Runner () {
		createMapScript map = new GameObject ("Map", "GameController").AddComponent<createMapScript> ();
		map.sizeMapX = 40;
		map.sizeMapY = 100;
		map.separation = 10;
		map.colisiones = new[] { Prefab ("dieWall"), Prefab ("forwardContinuous") };
		map.points = Prefab ("points");
		text = new GameObject ("Timer", "text").AddComponent<Text> ();
		playerRunner runner = Player<playerRunner> ();
		runner.speed = 10;
		runner.slowTime = 2;
		runner.bullet = Bullet ();
		GameObject camera = new GameObject ("Main Camera", "MainCamera");
		camera.AddComponent<Camera> ();
		camera.transform.position = new Vector3 (0, 0, 10);
		camera.transform.LookAt (player.transform);
		camera.AddComponent<followCameraRunner> ().target = player.transform;
	}
}
