using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class menuController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject aux = GameObject.FindGameObjectWithTag ("text");
		Text aux2 = null;

		if (aux != null) {
			aux2 = aux.GetComponent<Text>();
		}

		if (aux2 != null) {
			aux2.text = PlayerPrefs.GetFloat("record").ToString();		
		}

	}


	public void OnStartClick()
	{
		SceneManager.LoadScene (1);
	}

	public void OnRunnerClick()
	{
		SceneManager.LoadScene (3);
	}

	public void OnBackClick()
	{
		SceneManager.LoadScene (0);
	}
}
