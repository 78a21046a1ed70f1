/*
 * Launches the object along +X at 10 units per second. On a collision it destroys itself along
 * with a destroyableWall, heads to -X after a rebotableWall, loads scene 2 on the Player, and
 * destroys itself on anything else.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class moveAlone : MonoBehaviour {

	Rigidbody rb;

	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody> ();
	
		rb.velocity = Vector3.right * 10;

	}
	
	void OnCollisionEnter(Collision colision)
	{
		if (colision.gameObject.CompareTag ("destroyableWall")) {
			Destroy(colision.gameObject);
			Destroy(gameObject);
		} else if (colision.gameObject.CompareTag ("rebotableWall")) {
			// Velocity is set to -X rather than mirrored, so a second rebound keeps it moving
			// toward -X.
			rb.velocity = -Vector3.right * 10;

		} else if (colision.gameObject.CompareTag ("Player")) {
			Time.timeScale = 1;
			SceneManager.LoadScene(2);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
