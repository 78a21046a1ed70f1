using UnityEngine;

public class followCameraRunner : MonoBehaviour {
	public Transform target;
	private float relativeZ;
	// Use this for initialization
	void Start () {
		// The offset is captured once, and only z follows the target, so the camera does not sway
		// when steering.
		relativeZ = transform.position.z - target.position.z;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3 (transform.position.x, transform.position.y, target.position.z + relativeZ);
	}
}
