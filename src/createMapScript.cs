/*
 * Lays out obstacle rows along negative z from this object at start and shows whole elapsed
 * seconds in the UI Text tagged "text"; increaseTimer lets pickups add time.
 */
using UnityEngine;
using UnityEngine.UI;

public class createMapScript : MonoBehaviour {
	public float sizeMapX, sizeMapY;
	public GameObject[] colisiones;
	public GameObject points;
	private float timer;
	public float separation;
	Text txt;
	// Use this for initialization
	void Start () {
		txt = GameObject.FindGameObjectWithTag ("text").GetComponent<Text>();
		timer = 0;
		// sizeMapY 100 with separation 10 gives N=10 and rows i=1..9 at z-10 to z-90, each pickup
		// halfway past its row; the integer Random.Range gives x from -16 to 14.
		int N = (int)(sizeMapY / separation);
		for (int i = 1; i < N; i++) {
			GameObject col = colisiones[Random.Range(0,colisiones.Length)];
			Instantiate (col, new Vector3 (17, 0, transform.position.z - i * separation), col.transform.rotation);
			Instantiate (points,new Vector3 (Random.Range(-16,15), 1.5f, transform.position.z - i * separation - separation / 2), Quaternion.identity);
		}
	}
	void Update() {
		timer += Time.deltaTime;
		txt.text = ((int)timer).ToString ();
	}
	void OnDrawGizmos() {
		Gizmos.DrawWireCube (new Vector3 (0, 1, transform.position.z - sizeMapY / 2), new Vector3 (sizeMapX, 1, sizeMapY));
	}
	public void increaseTimer(float x) {
		timer += x;
	}
	public float getTimer() {
		return timer;
	}
}
