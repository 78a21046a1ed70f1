/*
 * Fades every object tagged "canvas" out at start. Each call to callFromTrigger picks an entry of
 * textos, writes its two strings into the Text objects, fades all Images and Texts in, and after
 * speedAlpha seconds fades them out again. Objects with an Image only get their alpha changed, and
 * objects with neither component are skipped.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class controllerCanvas : MonoBehaviour {

	[System.Serializable]
	public struct textoUnoyDos
	{
		public string texto1;
		public string texto2;
	}

	public float speedAlpha;
	public textoUnoyDos[] textos;

	GameObject[] canvasObjects;

	// Use this for initialization
	void Start () {
		canvasObjects = GameObject.FindGameObjectsWithTag ("canvas");
		disappear ();
	}

	private void disappear()
	{
		for (int x = 0; x < canvasObjects.Length; x++) {
			Image image = canvasObjects [x].GetComponent<Image> ();

			if(image != null)
			{
				image.CrossFadeAlpha(0,speedAlpha,true);
			}else{

				Text text = canvasObjects [x].GetComponent<Text> ();

				if(text != null)
				{
					text.CrossFadeAlpha(0,speedAlpha,true);
				}
			}
		
		}
	}

	private void changeTexts(int index)
	{
		int textIndex = 0;

		for (int x = 0; x < canvasObjects.Length; x++) {
			Image image = canvasObjects [x].GetComponent<Image> ();

			if(image != null)
			{
				image.CrossFadeAlpha(1,speedAlpha,true);
			}else{

				Text text = canvasObjects [x].GetComponent<Text> ();

				if(text != null)
				{
					// The first Text met in canvasObjects gets texto1 and every later one gets
					// texto2, so which label shows which string follows the order
					// FindGameObjectsWithTag returned.
					if(textIndex == 0)
					{
						text.text = textos[index].texto1;
					}
					else
					{
						text.text = textos[index].texto2;
					}

					text.CrossFadeAlpha(1,speedAlpha,true);

					textIndex = 1;
				}
			}
			
		}

		StartCoroutine (startCallBack ());

	}

	IEnumerator startCallBack()
	{
		// Waiting exactly the fade time starts the fade-out just as the fade-in ends.
		yield return new WaitForSeconds(speedAlpha);
		disappear ();
	}

	public void callFromTrigger(int index)
	{
		// The trigger index is one-based: index 1 shows textos[0].
		changeTexts (index - 1);
	}
}
