/*
 * Sets up and runs one gameplay round. Start resets the shared GameManager flags, then picks the
 * truck's start transform, the first target trigger, the time limit and an intro object from
 * "levelConditions", and hands control to the driver through ColorChangeToOne. Update counts down
 * while onetime is false, so ColorChangeToZero and ColorChangeToOne act as pause and resume for
 * both timer and HUD; when under one second remains it freezes the truck, shows TimesUp and stops
 * time 2.75 s later. The remaining methods handle pause, resume, replay, menu, next level and
 * control-scheme choices, most behind a 3 s re-entry lock.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GamePlayScript : MonoBehaviour {
	/// <summary>
	/// One intro object per level, indexed by levelConditions minus 1 and activated in Start.
	/// </summary>
	public GameObject[] LPlay;
	public tk2dTextMesh timer;
	public GameObject Truck;
	[HideInInspector]
	public bool onetime;
	/// <summary>
	/// Latches the time-up handling in Update so it runs once per round.
	/// </summary>
	private bool twotime;
	/// <summary>
	/// Remaining seconds; stays 10 unless Start assigns a per-level limit.
	/// </summary>
	private float Count = 10f;
	public GameObject map;
	public GameObject[] mapIcons;
	public GameObject[] controlls;
	public GameObject rccCam;
	/// <summary>
	/// Re-entry lock for menu, replay and control buttons, set on press and cleared by makeFalse 3
	/// s later.
	/// </summary>
	private bool onetimeentry;
	public GameObject loading;

	void Start () {
		GameManager.Instance.firstTime = true;
		onetimeentry = false;
		// When steerSelction is false, handling defaults to mode 1, the same mode steering()
		// selects.
		if(GameManager.Instance.steerSelction==false){
			GameManager.Instance.steerSelction=true;
			GameManager.Instance.vehicleHandling=1;	
		}
		// All three controls start transparent; ColorChangeToOne later shows only controlls[1] and
		// [2], so controlls[0] stays transparent.
		controlls[0].GetComponent<Image> ().color = new Color (1, 1, 1, 0);
		controlls[1].GetComponent<Image> ().color = new Color (1, 1, 1, 0);
		controlls[2].GetComponent<Image> ().color = new Color (1, 1, 1, 0);
		// Resetting these shared flags here means a replay begins with no win, game over, time
		// over or challan count set.
		GameManager.Instance.Counter=0;
		GameManager.Instance.challanCounter = 0;
		GameManager.Instance.gameover = false;
		GameManager.Instance.timeover = false;
		GameManager.Instance.win = false;
		GameManager.Instance.arrowFollow = false;
		onetime = true;
		twotime = false;
		rccCam.GetComponent<RCCCarCamera> ().height = 4.84f;
		rccCam.GetComponent<RCCCarCamera> ().distance = 8.17f;
		timer=GameObject.Find("Timer").GetComponent<tk2dTextMesh>();
		// Starts the countdown and shows the HUD before the level branch sets Count, so the
		// per-level limit applies from the first Update.
		ColorChangeToOne ();
		// Levels 3 and 8 begin at a ParkingPoint stop with mapIcons[0]; the others go straight to
		// DeliveryPoint with mapIcons[1]. For any other value nothing is placed and Count stays
		// 10.
		if (PlayerPrefs.GetInt ("levelConditions") == 1) {
			Count = 120f;
			mapIcons[1].SetActive(true);
			Truck.transform.localPosition = new Vector3(1716.27f,118.95f,550.09f);
			Truck.transform.localRotation=Quaternion.Euler(0,90,0);
			moveDeliveryPoint("DeliveryPoint",new Vector3(1686.27f,22.12f,1083.19f),new Vector3(90,-30.745f,0));
			LPlay [0].SetActive (true);
		} else if (PlayerPrefs.GetInt ("levelConditions") == 2) {
			Count = 90f;
			mapIcons[1].SetActive(true);
			Truck.transform.localPosition = new Vector3 (1666.02f, 20.81f, 1085.94f);
			Truck.transform.localRotation = Quaternion.Euler (3.11f, -51.5f, 0);
			moveDeliveryPoint("DeliveryPoint",new Vector3(1498.29f,62.14f,672.83f),new Vector3(90,17.99f,0));
			LPlay [1].SetActive (true);
		} else if (PlayerPrefs.GetInt ("levelConditions") == 3) {
			Count = 120f;
			mapIcons[0].SetActive(true);
			Truck.transform.localPosition = new Vector3 (1511.71f, 60.87f, 678.5f);
			Truck.transform.localRotation = Quaternion.Euler (2, 150.14f, 0);			
			moveDeliveryPoint("ParkingPoint",new Vector3(1137.5f,35.14f,803.65f),new Vector3(90,40.3f,0));
			LPlay [2].SetActive (true);
		} else if (PlayerPrefs.GetInt ("levelConditions") == 4) {
			Count = 65f;
			mapIcons[1].SetActive(true);
			Truck.transform.localPosition = new Vector3 (1167.34f, -21.02f, 1096.06f);
			Truck.transform.localRotation = Quaternion.Euler (0, 227.26f, 0);
			moveDeliveryPoint("DeliveryPoint",new Vector3(1785.61f,-90.75f,1353.29f),new Vector3(90,108.63f,0));
			LPlay [3].SetActive (true);
		} else if (PlayerPrefs.GetInt ("levelConditions") == 5) {
			Count = 150f;
			mapIcons[1].SetActive(true);
			Truck.transform.localPosition = new Vector3 (1788.23f, -91.73f, 1358.62f);
			Truck.transform.localRotation = Quaternion.Euler (-1.25f, 96.87f, 0);
			moveDeliveryPoint("DeliveryPoint",new Vector3(1403.54f,63.03f,960.97f),new Vector3(90,200.15f,0));
			LPlay [4].SetActive (true);
		} else if (PlayerPrefs.GetInt ("levelConditions") == 6) {
			Count = 125f;
			mapIcons[1].SetActive(true);
			Truck.transform.localPosition = new Vector3 (1541.67f, -38.45f, 1214.74f);
			Truck.transform.localRotation = Quaternion.Euler (11.74f, -87.78f, 0);
			moveDeliveryPoint("DeliveryPoint",new Vector3(1303.39f,79.38f,767.08f),new Vector3(90,121.4f,0));
			LPlay [5].SetActive (true);
		} else if (PlayerPrefs.GetInt ("levelConditions") == 7) {
			Count = 120f;
			mapIcons[1].SetActive(true);
			Truck.transform.localPosition = new Vector3 (1290.89f, 78.46f, 772.43f);
			Truck.transform.localRotation = Quaternion.Euler (0.4f, 19.37f, 0);
			moveDeliveryPoint("DeliveryPoint",new Vector3(1759.03f,-27.58f,1133.17f),new Vector3(90,121.4f,0));
			LPlay [6].SetActive (true);
		} else if (PlayerPrefs.GetInt ("levelConditions") == 8) {
			Count = 150f;		
			mapIcons[0].SetActive(true);
			Truck.transform.localPosition = new Vector3 (1762.67f, -28.3f, 1127.59f);
			Truck.transform.localRotation = Quaternion.Euler (-3.26f, 167.98f, 0);
			moveDeliveryPoint("ParkingPoint",new Vector3(1943.3f,-76.51f,1202.88f),new Vector3(90,135.1f,0));
			LPlay [7].SetActive (true);
		}
		Truck.GetComponent<Rigidbody> ().isKinematic = false;
		TsAdsManager.HideAdmob ();
		TsAdsManager.InitializeAdmobInterstitial ();
	}
	
	void Update () {
		// Escape restores time scale and audio first, since a pause or TimeZero may have stopped
		// them, then loads level select.
		if (Input.GetKey (KeyCode.Escape)) {
			Time.timeScale=1;
			AudioListener.pause=false;
			Application.LoadLevel("1_Levels");
		}
		// Fires once below one second: timeover is set unconditionally, which also stops
		// LevelDialogIn from showing its panel; TimesUp slides in only if the round was neither
		// lost nor won, then calls showUnityAd.
		if (Count < 1f && twotime==false) {
			GameManager.Instance.timeover=true;
			AudioListener.pause=true;			
			Truck.GetComponent<Rigidbody>().isKinematic=true;
			if(GameManager.Instance.gameover==false && GameManager.Instance.win==false){
				ColorChangeToZero ();
				iTween.MoveTo (GameObject.Find ("TimesUp"), iTween.Hash ("x", 0f, "y", 0f, "time", 1f, "islocal", true,
				                                                     "easetype", iTween.EaseType.linear, "oncomplete", "showUnityAd",
				                                                     "oncompletetarget", this.gameObject));
			}
			StartCoroutine(TimeZero ());
			onetime = true;
			twotime=true;
		
			
		}
		if (onetime == false) {	
			Count -= Time.deltaTime;
			// Example: Count 125.7 gives minutes 2 and seconds 5, shown as "02:05".
			float minutes = Mathf.FloorToInt(Count / 60);
			float seconds = Mathf.FloorToInt(Count % 60);
			timer.text = string.Format("{0:00}:{1:00}", minutes, seconds);
		}
		
	}
	/// <summary>
	/// Advances levelConditions by one and returns to level select, whose Awake opens on that
	/// level's page.
	/// </summary>
	void btnNextLevel(){
		PlayerPrefs.SetInt("levelConditions",PlayerPrefs.GetInt ("levelConditions") + 1);
		Debug.Log (PlayerPrefs.GetInt("levelConditions"));
		Application.LoadLevel ("1_Levels");
	}
	/// <summary>
	/// Always freezes the truck and audio, but only hides the HUD and slides PauseMenu in while the
	/// round is still live; time scale is untouched and the countdown stops via onetime.
	/// </summary>
	void btnPause(){
		AudioListener.pause=true;
		Truck.GetComponent<Rigidbody> ().isKinematic = true;
		if (GameManager.Instance.gameover == false && 
						 GameManager.Instance.timeover == false && 
						 GameManager.Instance.win == false) {
			ColorChangeToZero ();
			iTween.MoveTo (GameObject.Find ("PauseMenu"), iTween.Hash ("x", 0f, "y", 0f, "time", 1f, "islocal", true, 
				                                                    "easetype", iTween.EaseType.linear));
		}
	}
	/// <summary>
	/// The 2.75 s wait lets the 1 s TimesUp tween finish before scaled time is stopped.
	/// </summary>
	IEnumerator TimeZero(){
		yield return new WaitForSeconds (2.75f);
		Time.timeScale=0;
	}
	
	/// <summary>
	/// Restores time, shows the loading screen and after 1 s runs showAdd, which shows the
	/// interstitial and loads the main menu asynchronously.
	/// </summary>
	void btnMenu(){
		if (onetimeentry == false) {
			Time.timeScale = 1;
			loading.SetActive(true);
			AudioListener.pause = false;
			onetimeentry = true;
			Invoke("makeFalse",3);
			Invoke("showAdd",1);
		}
	}
	void showAdd(){
		TsAdsManager.VisibleAdmob ();
		TsAdsManager.ShowAdmobInterstitial ();
		Application.LoadLevelAsync("0_MainMenu");
	}
	/// <summary>
	/// Reloads the gameplay scene, where Start reapplies the same levelConditions.
	/// </summary>
	void btnReplay(){
		if (onetimeentry == false) {
			Time.timeScale=1;
			AudioListener.pause=false;
			onetimeentry = true;
			Invoke("makeFalse",3);
			Application.LoadLevel("2_GamePlay");
		}
	}
	/// <summary>
	/// Physics, time and audio resume at once, but HUD and countdown return only when PauseMenu
	/// finishes its 0.5 s slide out and iTween calls ColorChangeToOne.
	/// </summary>
	void btnResume(){
		Truck.GetComponent<Rigidbody> ().isKinematic = false;
		Time.timeScale = 1;
		AudioListener.pause = false;
		iTween.MoveTo (GameObject.Find ("PauseMenu"), iTween.Hash ("x", -10f, "y", 0f, "time", 0.5f, "islocal", true,
		                                                           "easetype", iTween.EaseType.linear, "oncomplete", "ColorChangeToOne",
		                                                           "oncompletetarget", this.gameObject));
	}

	/// <summary>
	/// steering, btns and tilt set vehicleHandling to 1, 2 and 3 respectively and then resume play.
	/// </summary>
	void steering(){
		if (onetimeentry == false) {
			GameManager.Instance.vehicleHandling=1;
			btnResume();
			onetimeentry = true;
			Invoke("makeFalse",3);
		}
	}

	void btns(){
		if (onetimeentry == false) {
			GameManager.Instance.vehicleHandling=2;
			btnResume();
			onetimeentry = true;
			Invoke("makeFalse",3);
		}
	}

	void tilt(){
		if (onetimeentry == false) {
			GameManager.Instance.vehicleHandling=3;
			btnResume();
			onetimeentry = true;
			Invoke("makeFalse",3);
		}
	}

	void makeFalse(){
		onetimeentry=false;
	}
	
	
	/// <summary>
	/// Public so DeliveryPointScript can restore the HUD; clears onetime to restart the countdown
	/// and slides TimerBg and Pause back to their local positions.
	/// </summary>
	public void ColorChangeToOne(){
		AudioListener.pause = false;		
		onetime=false;
		Truck.GetComponent<Rigidbody>().isKinematic=false;
		map.SetActive (true);
		GameObject.Find("Gas").GetComponent<Image>().color=new Color(1,1,1,1);
		GameObject.Find("Brake").GetComponent<Image>().color=new Color(1,1,1,1);
		controlls[1].GetComponent<Image>().color=new Color(1,1,1,1);
		controlls[2].GetComponent<Image>().color=new Color(1,1,1,1);
		iTween.MoveTo(GameObject.Find("TimerBg"),iTween.Hash("y",2.45f,"islocal",true,"time",1f,"easetype",iTween.EaseType.easeOutElastic));
		iTween.MoveTo(GameObject.Find("Pause"),iTween.Hash("y",1.7f,"islocal",true,"time",1f,"easetype",iTween.EaseType.easeOutElastic));
	}
	
	/// <summary>
	/// Stops the countdown, pauses audio and hides map and controls; it does not freeze the
	/// Rigidbody, which callers do themselves.
	/// </summary>
	public void ColorChangeToZero(){
		onetime=true;
		AudioListener.pause = true;
		map.SetActive (false);
		GameObject.Find("Gas").GetComponent<Image>().color=new Color(1,1,1,0);
		GameObject.Find("Brake").GetComponent<Image>().color=new Color(1,1,1,0);
		controlls[1].GetComponent<Image>().color=new Color(1,1,1,0);
		controlls[2].GetComponent<Image>().color=new Color(1,1,1,0);
		iTween.MoveTo(GameObject.Find("TimerBg"),iTween.Hash("y",4f,"time",1f,"easetype",iTween.EaseType.easeOutElastic));
		iTween.MoveTo(GameObject.Find("Pause"),iTween.Hash("y",4f,"time",1f,"easetype",iTween.EaseType.easeOutElastic));
	}

	void moveDeliveryPoint(string name,Vector3 pos,Vector3 rot){
		GameObject.Find(name).transform.localPosition=pos;
		GameObject.Find(name).transform.eulerAngles=rot;
	}

	/// <summary>
	/// Called by name as the oncomplete of the TimesUp tween.
	/// </summary>
	void showUnityAd(){
		TsAdsManager.ShowUnityAd ();
	}

}
