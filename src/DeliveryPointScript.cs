/*
 * Runs the stop and delivery sequences for the object carrying this component when its trigger
 * enters objects named "ParkingPoint" or "DeliveryPoint", branching on the level stored in the
 * "levelConditions" preference. Each sequence freezes this object's Rigidbody, hides the driving
 * HUD through GamePlayScript.ColorChangeToZero, starts a fade and then shows one of four animation
 * rigs. A parking stop is undone five seconds later by WaitForDeliveryPoint, which restores the
 * HUD and moves the trigger objects to the next target. A delivery sets the win flag, may unlock
 * the next level, and through LevelDialogIn slides in an end panel whose tween completion shows an
 * ad.
 */
using UnityEngine;
using System.Collections;

public class DeliveryPointScript : MonoBehaviour {

	/// <summary>
	/// Rigs shown at stops: AgentAnim plays child 2 for levels 1 and 3, CriminalAnim child 2 for
	/// levels 2, 4, 5 and 7, pumpAnim child 0 for level 6, and ChallanAnim children 0 and 1 for
	/// level 8.
	/// </summary>
	public GameObject AgentAnim,CriminalAnim,pumpAnim,ChallanAnim;
	public GameObject SecondCop;
	public fade_script fadeProcess;
	public GamePlayScript gameplayscript;

	void Start () {
	
	}

	/// <summary>
	/// Swaps the visible map icon from mapIcons[0] to mapIcons[1], both as objects and through
	/// KGFMapIcon visibility; the map is deactivated and reactivated in the same call, which runs
	/// its components' OnDisable and OnEnable.
	/// </summary>
	void hidePakIcon(){
		gameplayscript.mapIcons[0].SetActive (false);
		gameplayscript.mapIcons[1].SetActive (true);
		gameplayscript.map.SetActive (false);
		gameplayscript.map.SetActive (true);
		gameplayscript.mapIcons[0].GetComponent<KGFMapIcon>().SetVisibility(false);
		gameplayscript.mapIcons[1].GetComponent<KGFMapIcon>().SetVisibility(true);
	}

	/// <summary>
	/// Unity runs an IEnumerator OnTriggerEnter as a coroutine, so each wait below pauses only this
	/// sequence, not the frame.
	/// </summary>
	IEnumerator OnTriggerEnter(Collider other)
	{
		// Level 3 parking stop: the guide arrow stops, the body freezes, icons swap, the agent
		// appears 1.4 s into the fade and animates 0.4 s later, and WaitForDeliveryPoint hands
		// control back after another 5 s.
		if (PlayerPrefs.GetInt ("levelConditions") == 3 && GameManager.Instance.gameover==false) {
			if(other.transform.name=="ParkingPoint"){
				GameManager.Instance.arrowFollow=false;
				this.gameObject.GetComponent<Rigidbody>().isKinematic=true;
				hidePakIcon();
				gameplayscript.ColorChangeToZero ();
				// Both fade fields are reset before fadeOut starts, here and in the other two
				// branches.
				fadeProcess.tranparancy = 0;
				fadeProcess.tranparancy1 = 1;
				StartCoroutine (fadeProcess.fadeOut ());
				yield return new WaitForSeconds (1.4f);
				AgentAnim.SetActive (true);
				yield return new WaitForSeconds (0.4f);
				AgentAnim.transform.GetChild(2).GetComponent<Animation> ().Play();
				StartCoroutine(WaitForDeliveryPoint());
			}
		}
		// Level 8 parking stop follows the level 3 pattern with ChallanAnim's two children but
		// without swapping icons; that swap happens only after the second stop in
		// WaitForDeliveryPoint.
		if (PlayerPrefs.GetInt ("levelConditions") == 8 && GameManager.Instance.gameover==false) {
			if(other.transform.name=="ParkingPoint"){
				GameManager.Instance.arrowFollow=false;
				this.gameObject.GetComponent<Rigidbody>().isKinematic=true;
				gameplayscript.ColorChangeToZero ();
				fadeProcess.tranparancy = 0;
				fadeProcess.tranparancy1 = 1;
				StartCoroutine (fadeProcess.fadeOut ());
				yield return new WaitForSeconds (1.4f);
				ChallanAnim.SetActive (true);
				yield return new WaitForSeconds (0.4f);
				ChallanAnim.transform.GetChild(0).GetComponent<Animation> ().Play();
				ChallanAnim.transform.GetChild(1).GetComponent<Animation> ().Play();
				StartCoroutine(WaitForDeliveryPoint());
			}
		}

		// Applies to every level; after 1 s it moves DeliveryPoint to the same transform
		// ParkingPoint is sent to when finished, shows the level's rig and schedules LevelDialogIn
		// after 5 s (levels 1, 3), 3 s (2, 4, 5, 7), 6 s (6) or 5 s (8).
		if (other.transform.name == "DeliveryPoint") {
			if(GameManager.Instance.gameover==false){
				// win is set before any wait, so if the countdown runs out during this sequence
				// GamePlayScript.Update does not show TimesUp.
				GameManager.Instance.win=true;
				this.gameObject.GetComponent<Rigidbody>().isKinematic=true;
				gameplayscript.ColorChangeToZero ();
				fadeProcess.tranparancy = 0;
				fadeProcess.tranparancy1 = 1;
				StartCoroutine (fadeProcess.fadeOut ());
				yield return new WaitForSeconds (1f);
				if (PlayerPrefs.GetInt ("levelConditions") == 1 || PlayerPrefs.GetInt ("levelConditions") == 3) {
					moveDeliveryPoint("DeliveryPoint",new Vector3(-254.1f,-100f,589.9f),new Vector3(103.5f,132.7f,0.04580688f));
					yield return new WaitForSeconds(0.4f);
					AgentAnim.SetActive(true);
					yield return new WaitForSeconds(0.4f);
					AgentAnim.transform.GetChild(2).GetComponent<Animation> ().Play();
					Invoke("LevelDialogIn",5);
				} else if (PlayerPrefs.GetInt ("levelConditions") == 2 || 
				       PlayerPrefs.GetInt ("levelConditions") == 4 || 
				       PlayerPrefs.GetInt ("levelConditions") == 5 ||
				       PlayerPrefs.GetInt ("levelConditions") == 7) {
					moveDeliveryPoint("DeliveryPoint",new Vector3(-254.1f,-100f,589.9f),new Vector3(103.5f,132.7f,0.04580688f));
					yield return new WaitForSeconds(0.4f);
					CriminalAnim.SetActive(true);
					yield return new WaitForSeconds(0.4f);
					CriminalAnim.transform.GetChild(2).GetComponent<Animation> ().Play();
					Invoke("LevelDialogIn",3);
				} else if (PlayerPrefs.GetInt ("levelConditions") == 6) {
					moveDeliveryPoint("DeliveryPoint",new Vector3(-254.1f,-100f,589.9f),new Vector3(103.5f,132.7f,0.04580688f));
					yield return new WaitForSeconds(0.4f);
					pumpAnim.SetActive(true);
					yield return new WaitForSeconds(0.4f);
					pumpAnim.transform.GetChild(0).GetComponent<Animation> ().Play();
					Invoke("LevelDialogIn",6);
				} else if (PlayerPrefs.GetInt ("levelConditions") == 8) {
					moveDeliveryPoint("DeliveryPoint",new Vector3(-254.1f,-100f,589.9f),new Vector3(103.5f,132.7f,0.04580688f));
					yield return new WaitForSeconds(0.4f);
					ChallanAnim.SetActive(true);
					yield return new WaitForSeconds(0.4f);
					ChallanAnim.transform.GetChild(0).GetComponent<Animation>().Play();
					ChallanAnim.transform.GetChild(1).GetComponent<Animation>().Play();										
					Invoke("LevelDialogIn",5);
				}else {
					// A level value outside 1 to 8 shows no rig and opens the end panel after 0.5
					// s.
					Invoke("LevelDialogIn",0.5f);
				}
				// Progress only advances on a win, and only when the level just played is the highest
				// unlocked one, so replaying an older level leaves it unchanged; Level stays at 8 after
				// level 8.
				if(PlayerPrefs.GetInt ("levelConditions")==PlayerPrefs.GetInt ("Level")){
					// Example: finishing level 3 with Level at 3 stores 4; finishing level 2 with
					// Level at 4 stores nothing.
					if(PlayerPrefs.GetInt ("Level")==1){
					print ("L1");
						PlayerPrefs.SetInt("Level",2);
					}else if(PlayerPrefs.GetInt ("Level")==2){
						print ("L2");
						PlayerPrefs.SetInt("Level",3);
					}else if(PlayerPrefs.GetInt ("Level")==3){
						print ("L3");
						PlayerPrefs.SetInt("Level",4);
					}else if(PlayerPrefs.GetInt ("Level")==4){
						print ("L4");
						PlayerPrefs.SetInt("Level",5);
					}else if(PlayerPrefs.GetInt ("Level")==5){
						print ("L5");
						PlayerPrefs.SetInt("Level",6);
					}else if(PlayerPrefs.GetInt ("Level")==6){
						print ("L6");
						PlayerPrefs.SetInt("Level",7);
					}else if(PlayerPrefs.GetInt ("Level")==7){
						print ("L7");
						PlayerPrefs.SetInt("Level",8);
					}
				}
			}
		}
	}

	/// <summary>
	/// After 5 s hides both the agent and challan rigs, unfreezes the body and restores HUD and
	/// countdown; for level 3 DeliveryPoint is placed as the next target and ParkingPoint moved out
	/// of play.
	/// </summary>
	IEnumerator WaitForDeliveryPoint(){
		yield return new WaitForSeconds (5);
		AgentAnim.SetActive (false);
		ChallanAnim.SetActive (false);
		this.gameObject.GetComponent<Rigidbody>().isKinematic=false;
		gameplayscript.ColorChangeToOne ();
		if (PlayerPrefs.GetInt ("levelConditions") == 3) {
			moveDeliveryPoint ("DeliveryPoint", new Vector3 (1161.36f, -19.95f, 1093.5f), new Vector3 (90, 17.99f, 0));
			moveDeliveryPoint ("ParkingPoint", new Vector3 (-254.1f, -100f, 589.9f), new Vector3 (103.5f, 132.7f, 0.04580688f));
		}
		// Level 8 needs two parking stops, counted in challanCounter: after the first,
		// ParkingPoint moves to a second spot; after the second, DeliveryPoint is placed,
		// ParkingPoint moved away, icons swapped and the counter reset to 0.
		if(PlayerPrefs.GetInt("levelConditions") == 8){
			GameManager.Instance.challanCounter++;
			if(GameManager.Instance.challanCounter == 1){
				moveDeliveryPoint ("ParkingPoint", new Vector3 (1181f, -78.99f, 1337.1f), new Vector3 (90, 184.16f, 0));
			}else if(GameManager.Instance.challanCounter == 2){
				moveDeliveryPoint ("DeliveryPoint", new Vector3 (1138.6f, 34.7f, 803.7f), new Vector3 (90, 156.91f, 0));
				moveDeliveryPoint ("ParkingPoint", new Vector3 (-254.1f, -100f, 589.9f), new Vector3 (103.5f, 132.7f, 0.04580688f));
				hidePakIcon();
				GameManager.Instance.challanCounter = 0;
			}
		}
	}

	/// <summary>
	/// Hides the rig shown for this level, then, unless the game ended or time ran out meanwhile,
	/// hides the HUD and slides "Win" (level 8) or "LevelComplete" to local origin over 2 s after a
	/// 0.5 s delay, calling showChartAd when done.
	/// </summary>
	void LevelDialogIn(){
		if (PlayerPrefs.GetInt ("levelConditions") == 1 || PlayerPrefs.GetInt ("levelConditions") == 3) {
			AgentAnim.SetActive (false);
		} else if (PlayerPrefs.GetInt ("levelConditions") == 2 || 
		           PlayerPrefs.GetInt ("levelConditions") == 4 || 
		           PlayerPrefs.GetInt ("levelConditions") == 5 ||
		           PlayerPrefs.GetInt ("levelConditions") == 7) {
			CriminalAnim.SetActive (false);
		} else if (PlayerPrefs.GetInt ("levelConditions") == 6) {
			pumpAnim.SetActive(false);
		} else if (PlayerPrefs.GetInt ("levelConditions") == 8) {
			ChallanAnim.SetActive(false);
		}
		
		if(GameManager.Instance.gameover==false && GameManager.Instance.timeover==false){
			gameplayscript.ColorChangeToZero ();
			if(PlayerPrefs.GetInt ("levelConditions") == 8){
				iTween.MoveTo (GameObject.Find ("Win"), iTween.Hash ("x", 0f, "y", 0f, "time", 2f, "islocal", true,
			                                                    "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "showChartAd",
				                                                     "oncompletetarget", this.gameObject));
			}else{
				iTween.MoveTo (GameObject.Find ("LevelComplete"), iTween.Hash ("x", 0f, "y", 0f, "time", 2f, "islocal", true,
			                                                    "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "showChartAd",
				                                                     "oncompletetarget", this.gameObject));
			}
		}
			
	}

	/// <summary>
	/// Looks the object up by name each time; position is set locally but rotation as world euler
	/// angles, and GameObject.Find returns null when no active object has that name.
	/// </summary>
	void moveDeliveryPoint(string name,Vector3 pos,Vector3 rot){
		GameObject.Find(name).transform.localPosition=pos;
		GameObject.Find(name).transform.eulerAngles=rot;
	}

	/// <summary>
	/// Called by name as the iTween oncomplete of LevelDialogIn, so it must keep this name.
	/// </summary>
	void showChartAd(){
		TsAdsManager.ShowChartboost ();
	}
}
