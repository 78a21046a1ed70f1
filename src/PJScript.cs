/*
 * Drives the player sphere: Update latches one-frame key presses, and FixedUpdate consumes them
 * for camera-relative movement, jumping, resizing the child SphereCollider and particles, firing
 * bullets at full size and slow motion, each gated by its own timer. Collisions and triggers
 * re-arm the jump, load end scenes and record the numbered trigger last entered, reporting each
 * slot's first entry to controllerCanvas.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class PJScript : MonoBehaviour {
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
	void Start () {
		rb = GetComponent<Rigidbody> ();
		// cameraFollow's Awake may have sized the slots already.
		if (canChange == null) canChange = new bool[3];
		cagadas = new List<GameObject> ();
		sc = GetComponentInChildren<SphereCollider> ();
		pe = GetComponentInChildren<ParticleSystem> ();
		jump = false;
		originalSpeed = speed;
		controll = GameObject.FindGameObjectWithTag("GameController").GetComponent<controllerCanvas>();
	}
	/// <summary>
	/// Builds a fresh array, so every slot reads false again.
	/// </summary>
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
		// Camera right and forward lose their y part so input stays horizontal, while the current
		// vertical velocity is carried over so gravity and jump force are not cancelled each step.
		rb.velocity = new Vector3(Camera.main.transform.right.normalized.x,0,Camera.main.transform.right.normalized.z) * speed * Input.GetAxis("Horizontal")
					+ rb.velocity.y*Vector3.up
					+ new Vector3(Camera.main.transform.forward.normalized.x,0,Camera.main.transform.forward.normalized.z) * speed * Input.GetAxis("Vertical");
		// The jump flag clears only two seconds after touching a Plane (waitForJump), so holding
		// Jump in the air does nothing.
		if (Input.GetAxisRaw("Jump") != 0 && jump == false) {
			StartCoroutine (waitForCagada(transform.position));
			rb.AddForce(Vector3.up * jumpForce);
			jump = true;
		}
		// little acts as a cooldown: a change sets it and the else branch clears it after another
		// littleTime, so with littleTime 2 a change at t=3 allows the next near t=7, even when the
		// radius was already at its limit.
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


		// timerSlow counts fixed steps, which follow scaled time, so at 0.3 the slow phase lasts
		// longer in real seconds; the next use needs slowTime + 3 after it ends.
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
		if (colision.gameObject.CompareTag ("Plane")) {
			StartCoroutine(waitForJump());
		} 
		if (colision.gameObject.CompareTag ("dieWall")) {
			// timeScale is global and survives scene loads, so it is reset in case slow motion was
			// on.
			Time.timeScale = 1;
			SceneManager.LoadScene (2);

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
		}
		if (other.gameObject.CompareTag ("goEnd")) {
			Time.timeScale = 1;
			SceneManager.LoadScene (4);
		}
		// A non-numeric name sets -1, which the camera ignores. Objects tagged "trueTrigger" are
		// used as 1-based slots, so their names must be numbers from 1 to canChange.Length.
		if (!int.TryParse (other.gameObject.name, out index)) index = -1;

		if (other.gameObject.CompareTag ("trueTrigger")) {
			
			if (canChange [index - 1] == false) {
				canChange [index - 1] = true;

				controll.callFromTrigger (index);
			}
			
		}
	}
	IEnumerator waitForJump () {
		yield return new WaitForSeconds (2);
		jump = false;
	}
	IEnumerator waitForCagada (Vector3 position) {
		
		yield return new WaitForSeconds (.1f);
		// The mark appears 0.1 s after the jump, 0.05 below the collider's lowest point; with
		// capacidadCagada 5 the sixth mark clears all of them.
		cagadas.Add( (GameObject)Instantiate (cagadaSalto, sc.bounds.min - new Vector3 (0, 0.05f, 0), Quaternion.identity) );
		if (cagadas.Count > capacidadCagada) {
			for (int i = 0; i < cagadas.Count; i++) {
				Destroy (cagadas [i]);
			}
			cagadas.Clear ();
		}

	}
}
