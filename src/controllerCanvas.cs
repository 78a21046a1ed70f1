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

	GameObject[] aux;

	// Use this for initialization
	void Start () {
		aux = GameObject.FindGameObjectsWithTag ("canvas");
		disappear ();
	}

	private void disappear()
	{
		for (int x = 0; x < aux.Length; x++) {
			Image aux2 = aux [x].GetComponent<Image> ();

			if(aux2 != null)
			{
				aux2.CrossFadeAlpha(0,speedAlpha,true);
			}else{

				Text aux3 = aux [x].GetComponent<Text> ();

				if(aux3 != null)
				{
					aux3.CrossFadeAlpha(0,speedAlpha,true);
				}
			}
		
		}
	}

	private void changeTexts(int index)
	{
		int op = 0;

		for (int x = 0; x < aux.Length; x++) {
			Image aux2 = aux [x].GetComponent<Image> ();

			if(aux2 != null)
			{
				aux2.CrossFadeAlpha(1,speedAlpha,true);
			}else{

				Text aux3 = aux [x].GetComponent<Text> ();

				if(aux3 != null)
				{
					if(op == 0)
					{
						aux3.text = textos[index].texto1;
					}
					else
					{
						aux3.text = textos[index].texto2;
					}

					aux3.CrossFadeAlpha(1,speedAlpha,true);

					op = 1;
				}
			}
			
		}

		StartCoroutine (startCallBack ());

	}

	IEnumerator startCallBack()
	{
		yield return new WaitForSeconds(speedAlpha);
		disappear ();
	}

	public void callFromTrigger(int index)
	{
		int aux = index - 1;

		changeTexts (aux);
	}
}
