/*
 * Drives the object along world forward at speed, reversing on each "Pared" wall, and reloads the
 * current level on touching the Player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class enemieScript : MonoBehaviour {

	Rigidbody rb;
	/// <summary>
	/// Direction sign, flipped between 1 and -1 on each wall hit.
	/// </summary>
	int mod = 1;
	public float speed;

	// Use this for initialization
	void Start () {

		rb = GetComponent<Rigidbody> ();
		rb.velocity = Vector3.forward * speed * mod;

	}

	void OnCollisionEnter(Collision colision)
	{
		if(colision.gameObject.CompareTag("Pared"))
		{
			mod *= -1;

			print("Hi there");

			rb.velocity = Vector3.forward * speed * mod;
		}

		if(colision.gameObject.CompareTag("Player"))
		{
			Time.timeScale = 1;
			Application.LoadLevel(Application.loadedLevel);
		}
	}
}
