/*
 * Fades a UI image from transparent to opaque and back, in alpha steps of 0.1 every 0.1 seconds.
 * Each step starts a fresh coroutine rather than looping. While the image is visible,
 * GamePlayScript.onetime is true and audio is paused, and the end of fadeIn undoes both. Two
 * fields carry the fade progress between steps.
 */
using UnityEngine;
using System.Collections;

public class fade_script : MonoBehaviour
{

	[HideInInspector]
	public float tranparancy;

	public GameObject fadeImg;
	public GameObject gamePlayScript;

	void Start ()
	{
	}

	public IEnumerator fadeOut ()
	{
		fadeImg.SetActive (true);
		gamePlayScript.GetComponent<GamePlayScript> ().onetime = true;
		AudioListener.pause = true;
		yield return new WaitForSeconds (0.1f);
		Color colr = fadeImg.GetComponent<UnityEngine.UI.Image> ().color;
		tranparancy = tranparancy + 0.1f;
		colr.a = tranparancy;
		fadeImg.GetComponent<UnityEngine.UI.Image> ().color = colr;

		// Below 1, one more step runs; at 1, the image holds for 0.3 seconds and fadeIn starts.
		if (fadeImg.GetComponent<UnityEngine.UI.Image> ().color.a < 1) {
			StartCoroutine (fadeOut ()); 
		} else {
			yield return new WaitForSeconds (0.3f);
			StartCoroutine (fadeIn ());
			if (!GameManager.Instance.FadeProcess) {
			}
				
		}
	

	}

	[HideInInspector]
	public float tranparancy1 = 1f;

	IEnumerator fadeIn ()
	{
		
		yield return new WaitForSeconds (0.1f);

		Color colr = fadeImg.GetComponent<UnityEngine.UI.Image> ().color;
		tranparancy1 = tranparancy1 - 0.1f;
		colr.a = tranparancy1;
		
		fadeImg.GetComponent<UnityEngine.UI.Image> ().color = colr;
		if (fadeImg.GetComponent<UnityEngine.UI.Image> ().color.a > 0) {

			StartCoroutine (fadeIn ());

		} else {

			if (!GameManager.Instance.FadeProcess) {

				GameManager.Instance.FadeProcess = true;
				// These counters are reset only when GameManager.Instance.FadeProcess was false,
				// and fadeIn then sets that flag.
				tranparancy = 0f;
				tranparancy1 = 1f;

			}
			fadeImg.SetActive (false);
			gamePlayScript.GetComponent<GamePlayScript> ().onetime = false;
			AudioListener.pause = false;
		}

	}
}
