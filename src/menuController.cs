/*
 * Shows the saved "record" value in the text-tagged label and loads scenes by build index from the
 * menu buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class menuController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject textObject = GameObject.FindGameObjectWithTag ("text");
		Text text = null;

		if (textObject != null) {
			text = textObject.GetComponent<Text>();
		}

		if (text != null) {
			// GetFloat returns 0 when no record has been saved yet.
			text.text = PlayerPrefs.GetFloat("record").ToString();		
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
