using UnityEngine;
using DG.Tweening;

public class cameraFollow : MonoBehaviour {

	/*-------------------------------------------------------*/
	//Gestion de la velocidad de la camara y el target a seguir
	public Transform target;
	private bool lockCamera = true;
	public float speedH = 0.2f;
	public float speedV = 0.2f;
	public float speedWheel = 2;
	public Transform[] transforms;

	/*-------------------------------------------------------*/
	
	/*-------------------------------------------------------*/
	//Gestion posicion relativa y rotacion de la camara
	private Vector3 relativePosition;
	private float mouseXrelative;
	private float mouseYrelative;
	private float mouseWheelRelative;
	public float offSetNear = 2;
	private float rotationYCam;
	private float distanceMaxXZ;
	/*-------------------------------------------------------*/
	
	private Tweener rotationTween;
	private Tweener moveTween;
	private int pointIndex;

	void Awake () {

		distanceMaxXZ = startRelativePosition ();
		target.gameObject.GetComponent<PJScript> ().setCanTarget (transforms.Length);

	}
	
	/*-------------------------------------------------------*/
	//Calculamos la posicion relativa del target a la camara
	private float startRelativePosition()
	{
		relativePosition = new Vector3 (target.position.x - gameObject.transform.position.x, target.position.y - gameObject.transform.position.y, target.position.z - gameObject.transform.position.z);
		return relativePosition.magnitude*2;
		
	}
	/*------------------------------------------------------*/

	/*-------------------------------------------------------*/
	//Chequeamos si la distancia entre la camara y el target es mayor a la magnitud hallada en el metodo de arriba
	private void checkIfActualGreaterThanRelative()
	{
		Vector3 actualRelative = new Vector3 (target.position.x - gameObject.transform.position.x, target.position.y - gameObject.transform.position.y, target.position.z - gameObject.transform.position.z);
		if (actualRelative.magnitude > distanceMaxXZ) {

			if(moveTween == null || !DOTween.IsTweening(moveTween))
			{
				moveTween = transform.DOMove(target.position - relativePosition, 0.5f);
			}
		}
	}
	/*------------------------------------------------------*/

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.L)) {
			lockCamera = !lockCamera;		
		}

		if (!lockCamera) {
			//Calculamos la posicion relativa de la camara al escenario
			//OJO!!! El cero es la posicion centro de la pantalla, mientras mas lejos, mas es lo que se mueve al target!!!!
			mouseXrelative = Camera.main.pixelWidth / 2 - Input.mousePosition.x;
			mouseYrelative = Camera.main.pixelHeight / 2 - Input.mousePosition.y;
			
			if (mouseXrelative > 0 && mouseXrelative < Camera.main.pixelWidth / 6 || mouseXrelative < 0 && mouseXrelative > -Camera.main.pixelWidth / 6) {
				mouseXrelative = 0;
			}
			
			if (mouseYrelative > 0 && mouseYrelative < Camera.main.pixelHeight / 6 || mouseYrelative < 0 && mouseYrelative > -Camera.main.pixelHeight / 6) {
				mouseYrelative = 0;
			}
			
			print ("Mouse Y " + mouseYrelative + "RotationY " + rotationYCam);

			mouseWheelRelative = Input.GetAxis ("Mouse ScrollWheel");
			
			if (mouseYrelative < 0) {
				rotationYCam += mouseYrelative;
			} else if (mouseYrelative > 0 && rotationYCam < 0) {
				rotationYCam += mouseYrelative;
			} else {
				mouseYrelative = 0;
			}

			transform.GetChild (0).transform.LookAt (target);

			if(rotationTween == null || !DOTween.IsTweening(rotationTween))
			{
				rotationTween = transform.DORotateQuaternion(transform.GetChild (0).transform.rotation,0.4f);
			}

			//Movemos los objetos segun los inputs hallados
			transform.position += gameObject.transform.up * -mouseYrelative * speedV * Time.deltaTime +  gameObject.transform.right * mouseXrelative * speedH * Time.deltaTime + gameObject.transform.forward *  speedWheel * mouseWheelRelative ;

			checkIfActualGreaterThanRelative ();
		} else {
			UpdateIndexFromPlayer();
			transform.DOMove(transforms[pointIndex].position,3f);
			transform.DORotateQuaternion(transforms[pointIndex].rotation,3f);
		}
	}
	void UpdateIndexFromPlayer()
	{
		int playerIndex = target.gameObject.GetComponent<PJScript> ().getIndex();
		
		if (playerIndex < transforms.Length && playerIndex > -1) {
			pointIndex = playerIndex;		
		}
	}
}
