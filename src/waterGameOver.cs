/*
 * Ends the run when something enters this trigger, unless the game is already won or over. It sets
 * gameover, stops the car camera and pauses audio. It then slides the GameOver panel to its local
 * origin over 2 seconds, shows an ad once the slide ends, and then freezes time.
 */
using UnityEngine;
using System.Collections;

public class waterGameOver : MonoBehaviour {

	void Start () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		// A won or already lost run ignores the water.
		if (!GameManager.Instance.win && !GameManager.Instance.gameover) {
			GameManager.Instance.gameover = true;
			GameObject.Find ("RCCMainCamera").GetComponent<RCCCarCamera> ().enabled = false;
			GameObject.Find("TimerBg").GetComponent<GamePlayScript>().ColorChangeToZero();
			AudioListener.pause = true;
			iTween.MoveTo (GameObject.Find ("GameOver"), iTween.Hash ("x", 0f, "y", 0f, "time", 2f, "islocal", true,
				"easetype", iTween.EaseType.easeOutBack,
				"oncomplete","showUnityAd","oncompletetarget", gameObject
			));
			StartCoroutine(TimeZero());
		}
	}

	IEnumerator TimeZero() {
		
		// At 2.75 seconds this outlasts the 2-second slide, so timeScale becomes 0 only after the
		// panel has arrived.
		yield return new WaitForSeconds (2.75f);
		Time.timeScale = 0; 
	}
	void showUnityAd(){
		TsAdsManager.ShowUnityAd ();
	}
}
