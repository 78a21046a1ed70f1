using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts share one engine stand-in, so the tests take turns.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Host {
	// Loads a scene as the example builds it, with no input held and time at its normal scale.
	public static void Load (int index) {
		foreach (string axis in new[] { "Horizontal", "Vertical", "Jump", "Mouse ScrollWheel" }) {
			Input.SetAxis (axis, 0);
		}
		Input.mousePosition = new Vector3 (400, 300, 0);
		Time.timeScale = 1;
		SceneManager.sceneLoaded = Scenes.Build;
		SceneManager.LoadScene (index);
	}
}
