/*
 * Drives level select: defaults "levelConditions" and "Level" to 1 when unset, opens the scroll
 * view on the selected level's page, and unlocks buttons Level1 through LevelN for N equal to
 * "Level". btnLevel starts the current page's level only if it is unlocked.
 */
using UnityEngine;
using System.Collections;

public class LevelsScript : MonoBehaviour {
	static int Level=1,levelConditions=1;
	public GameObject loadingMenu;
	private bool btnPress;
	private float x_=0.3f;
	private float delay=0.5f;
	public GameObject snapRect;

	void Awake(){
		if (PlayerPrefs.GetInt ("levelConditions") == 0) {
			PlayerPrefs.SetInt ("levelConditions", 1);
		}

		GameObject.Find ("Scroll Snap").GetComponent<ScrollSnapRect> ().startingPage = PlayerPrefs.GetInt ("levelConditions") - 1;
	}

	void Start () {
		AudioListener.pause = false;
		btnPress = false;
		Level = 1;
		if (PlayerPrefs.GetInt ("levelConditions") == 0) {
			PlayerPrefs.SetInt ("levelConditions", 1);
		}
		
		if (PlayerPrefs.GetInt ("Level") == 0) {
			PlayerPrefs.SetInt ("Level", 1);
		}
		print (PlayerPrefs.GetInt ("Level"));
		// Example: with Level 3, Level1 to Level3 get child 0 enabled and child 1 disabled.
		for (int i = 1; i <= PlayerPrefs.GetInt ("Level"); i++) {
			GameObject.Find("Level"+i).transform.GetChild(0).gameObject.SetActive(true);
			GameObject.Find("Level"+i).transform.GetChild(1).gameObject.SetActive(false);
		}
		
	}

	void Update () {
		if (Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel("0_MainMenu");
		}
	}

	public void btnLevel(){
		if (btnPress==false) {
			// Pages are zero-based and levels one-based, so page 2 starts level 3.
			int level=snapRect.GetComponent<ScrollSnapRect>()._currentPage+1;
			if(level<=PlayerPrefs.GetInt("Level")){
				PlayerPrefs.SetInt("levelConditions",level);
				loadingMenu.SetActive(true);
				GameObject.Find("Canvas").SetActive(false);
				StartCoroutine(callLevel());
			}
		}
	}

	/// <summary>
	/// Waits 1 s with the loading menu shown before loading gameplay asynchronously.
	/// </summary>
	IEnumerator callLevel(){
		yield return new WaitForSeconds (1.0f);
		Application.LoadLevelAsync ("2_GamePlay");
		TsAdsManager.ShowAdmobInterstitial ();
	}
}
