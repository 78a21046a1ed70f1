/*
 * Runner counterpart of PJScript: it moves forward along the camera without stopping, steers
 * sideways and vertically from the input axes, and shares the resize, bullet and slow-motion logic
 * driven by key presses latched in Update. Death saves the createMapScript timer and loads scene
 * 3; points pickups add five seconds to that timer.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class playerRunner : MonoBehaviour {
	private Rigidbody rb;
	public float speed;
	private SphereCollider sc;
	private bool jump;
	public float jumpForce = 100;
	private ParticleSystem pe;
	private bool little;
	private float timerLittle;
	public float littleTime = 2;
	private float timerSlow;
	public float slowTime;
	private float originalSpeed;
	private bool slow;
	private bool shrinkPressed, growPressed, slowPressed;
	private int index;
	private bool[] canChange;
	public GameObject bullet;
	private float timerBullet, bulletTimer = 2;
	public GameObject cagadaSalto;
	List<GameObject> cagadas;
	public int capacidadCagada = 5;
	controllerCanvas controll;
	createMapScript cms;
	void Start () {
		// createMapScript is looked up on the GameController object; its timer feeds both the
		// pickups and the saved record.
		cms = GameObject.FindGameObjectWithTag ("GameController").GetComponent<createMapScript> ();
		rb = GetComponent<Rigidbody> ();
		canChange = new bool[3];
		cagadas = new List<GameObject> ();
		sc = GetComponentInChildren<SphereCollider> ();
		pe = GetComponentInChildren<ParticleSystem> ();
		jump = false;
		originalSpeed = speed;
	}
	public void setCanTarget(int count) {

		canChange = new bool[count];
	}
	// A key is down for one frame, which may have no physics step, so Update keeps it for FixedUpdate.
	void Update () {
		shrinkPressed |= Input.GetKeyDown (KeyCode.Alpha1);
		growPressed |= Input.GetKeyDown (KeyCode.Alpha2);
		slowPressed |= Input.GetKeyDown (KeyCode.O);
	}
	void FixedUpdate () {
		timerLittle += Time.fixedDeltaTime;
		timerSlow += Time.fixedDeltaTime;
		timerBullet += Time.fixedDeltaTime;
		// Velocity is set fully each step: the vertical axis replaces y velocity, so gravity has
		// no lasting effect, and the forward term keeps the runner moving with no input.
		rb.velocity = Camera.main.transform.right * speed * Input.GetAxis("Horizontal")
					+ Vector3.up*speed * Input.GetAxis("Vertical")
					+ Camera.main.transform.forward * speed;
		
		
		
		// Same cooldown as PJScript: a change sets little, and little clears only after a further
		// littleTime.
		if (shrinkPressed && timerLittle > littleTime && little == false) {
			if (sc.radius > 0.21f) {
				sc.radius -= 0.1f;
				pe.startLifetime -= 0.32f;
				pe.startSpeed -= 0.05f;
			}
			timerLittle = 0;
			little = true;
		} else if (timerLittle > littleTime && little == true) {
			timerLittle = 0;
			little = false;
		}
		if (growPressed && timerLittle > littleTime && little == false) {
			if (sc.radius < 1f) {
				sc.radius += 0.1f;
				pe.startLifetime += 0.32f;
				pe.startSpeed += 0.05f;
			}
			timerLittle = 0;
			little = true;
		}

		if (sc.radius >= 1f && timerBullet > bulletTimer) {
			timerBullet = 0;
			Instantiate (bullet, transform.position + Vector3.right * 2, Quaternion.identity);
		}


		// Doubling speed also doubles the forward run speed while time runs at 0.3.
		if (slowPressed && timerSlow > slowTime + 3 && slow == false) {
			Time.timeScale = 0.3f;
			speed *= 2;
			timerSlow = 0;
			slow = true;
		} else if (timerSlow > slowTime && slow == true) {
			timerSlow = 0;
			speed = originalSpeed;
			slow = false;
			Time.timeScale = 1f;
		}
		shrinkPressed = growPressed = slowPressed = false;



	}
	void OnCollisionEnter(Collision colision) {
		if (colision.gameObject.CompareTag ("forwardContinuous")) {
			print ("here");

			// The push is toward x=0; at exactly 0 no force is added.
			if (rb.position.x < 0) {
				rb.AddForce (Vector3.right * 5000);
			} else if(rb.position.x > 0){
				rb.AddForce (Vector3.left * 5000);
			}
		}
		if (colision.gameObject.CompareTag ("dieWall")) {
			// Saves this run's time under "record" before the runner reloads.
			PlayerPrefs.SetFloat ("record", cms.getTimer ());
			print ("End");
			Time.timeScale = 1;
			SceneManager.LoadScene (3);
		}
	}

	public int getIndex() {
		return index; 
	}
	void OnTriggerEnter(Collider other) {

		if (other.gameObject.CompareTag ("End")) {
			print ("End");
			Time.timeScale = 1;
			SceneManager.LoadScene (2);
		} else if (other.gameObject.CompareTag ("points")) {
			// Adding five seconds raises both the counter on screen and the value later saved as
			// the record.
			cms.increaseTimer (5);
			Destroy (other.gameObject);
		}
	}
}
