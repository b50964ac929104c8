/*
 * Runs one train level. Upgrade levels stored in PlayerPrefs set the engine's top speed, the
 * number of active coaches and the number of stations, and Update eases a throttle value toward
 * the racebar slider to drive each SplineController tagged Coachs. The collision controllers feed
 * it through the static isDestination, isFail and PickPassengers fields. An arrival is handled
 * once the train slows below 0.3: the train stops, the store opens after 4 s and the throttle may
 * unlock after 7 s. Closing the store after enough stops wins the level and awards score, and the
 * scene-changing buttons reset statics because statics outlive a scene load.
 */
using UnityEngine;
using UnityEngine.UI;

using FluffyUnderware.Curvy.Controllers;

public class CustomController : MonoBehaviour {

	public Scrollbar racebar;

	public AudioClip horn;
	public AudioClip brackClip;
	public AudioSource audio;
	public GameObject DirectinalLight1;
	public GameObject DirectinalLight2;
	public GameObject rain;

	public GameObject loading;
	public GameObject Store;
	public GameObject BackCamera;
	public GameObject MainCamera;
	public GameObject HeadLights;

	public Image EngineSpeedImages;
	public Image CoachsImages;
	public Image RouteImages;
	public Sprite[] EngineSpeedSprite;
	public Sprite[] CoachsSprite;
	public Sprite[] RouteSprite;

	public GameObject[] AllCoachs;

	/// <summary>
	/// Parallel per-coach arrays. UpGradeValues activates the same index in each, so each must hold
	/// at least coachs entries, up to 12 at the top coach level.
	/// </summary>
	public GameObject[] ForntWheel;
	public GameObject[] BackWheel;
	public GameObject[] ChaseTarget;
	public GameObject[] DropCollider;
	public GameObject[] PassengerTrain;
	public GameObject[] LookAtObject;
	public GameObject[] PickPassenger;
	public GameObject[] DropPassengers;


	public GameObject[] FailColliders;
	public GameObject[] DestinationColliders;
	public Transform Train;
	/// <summary>
	/// Engine top-speed figure from UpGradeValues. Update divides it among the coaches, where a
	/// local of the same name shadows it.
	/// </summary>
	float speed;
	/// <summary>
	/// Active coach count (2, 4, 8 or 12). It also sets the passenger capacity shown as coachs *
	/// 20.
	/// </summary>
	int coachs;
	/// <summary>
	/// Number of stations before the final stop (1, 3, 4 or 6). Update reads Stations up to index
	/// route - 1.
	/// </summary>
	int route;
	/// <summary>
	/// Counts completed stops. StopVehical raises it once per stop, Update uses it to pick the next
	/// station, and CloseStore wins once it exceeds route. For example, with route 1 the level is
	/// won after the second stop, when it reaches 2.
	/// </summary>
	int CurrentFailCollider=0;
	public Transform[] Stations;
	bool stopTimer;
	/// <summary>
	/// Set by StopTrain. It doubles the per-frame slowdown in Update until the slider value is at
	/// or above engineSpeed.
	/// </summary>
	bool applyBrack;
	public GameObject paricals;
	public GameObject targetObject;
	public bool isFinishedLevel;

	public Text timeText;
	public Text passengersText;
	public Text SpeedText;
	public Text DistanceText;
	public Text CashText;
	public Text StoreCashText;

	int min;
	int sec;
	int score;
	string minsString;
	string secString;

	/// <summary>
	/// Limits DisplayTotalScore to one award per instance.
	/// </summary>
	bool isTotalScore=true;
	/// <summary>
	/// Set by a collision controller at a destination trigger. Update consumes it once the train
	/// has slowed.
	/// </summary>
	public static bool isDestination=false;
	public static bool isComplete = false;
	/// <summary>
	/// Raised by a collision controller when a station is missed. Update clears it and shows the
	/// loss dialog.
	/// </summary>
	public static bool isFail=false;
	bool isDestroyPassenger=false;

	[Space(20f)]
	public GameObject winDialog;
	public GameObject loseDialog;
	public GameObject pauseDialog;
	public GameObject EngineUpgraded;
	public GameObject CoachUpgraded;
	public GameObject RouteUpgraded;


	public bool isScoreUpdate;
	int updateCounter;
	int ScoreCounter;


	/// <summary>
	/// Seconds left. Start overwrites this initializer with TotalSeconds, and Update counts it down
	/// by Time.deltaTime.
	/// </summary>
	float timer=30000;
	public int TotalSeconds = 500;

	float TrainSpeed;
	/// <summary>
	/// Eased throttle position that trails racebar.value by a fixed step per frame, so how fast it
	/// moves depends on frame rate.
	/// </summary>
	float engineSpeed;
	int RemainingTime;
	int TotalPassengers;

	bool isVihecalStop = false;
	bool isVideoDialog=true;
	/// <summary>
	/// True from a station stop until ActiveControlForNext runs 7 s later. It keeps the throttle
	/// disabled meanwhile.
	/// </summary>
	bool isStopForNextStation;

	/// <summary>
	/// Incremented by CollisionController for each passenger it destroys. A nonzero value is one of
	/// the conditions for unlocking the throttle.
	/// </summary>
	public static int PickPassengers=0;

	public Material SunSet;
	public Material MossyMountains;
	public Material Forest;
	[HideInInspector]
	public static int targetPostion;
    public static int lenght;

	/// <summary>
	/// Resets the shared position statics, which otherwise keep the previous scene's values, and
	/// applies the stored upgrades before the first frame.
	/// </summary>
	void Awake(){
		targetPostion = 0;
        lenght = 0;
		UpGradeValues ();
	}
	/// <summary>
	/// Maps each stored upgrade level to a sprite and a value, treating any level outside 0 to 3 as
	/// level 3. Purchases call it again so new values apply without a reload.
	/// </summary>
	void UpGradeValues(){

		//For EngineSpeed Gradings
		if (PlayerPrefs.GetInt ("Engine") == 0) {
			EngineSpeedImages.GetComponent<Image> ().sprite = EngineSpeedSprite[0];
			speed = 90.5f;
		} else if (PlayerPrefs.GetInt ("Engine") == 1) {
			EngineSpeedImages.GetComponent<Image> ().sprite = EngineSpeedSprite[1];
			speed = 120.5f;
		} else if (PlayerPrefs.GetInt ("Engine") == 2) {
			EngineSpeedImages.GetComponent<Image> ().sprite = EngineSpeedSprite[2];
			speed = 150.5f;
		} else if (PlayerPrefs.GetInt ("Engine") == 3) {
			EngineSpeedImages.GetComponent<Image> ().sprite = EngineSpeedSprite[3];
			speed = 180.5f;
		}else{
			EngineSpeedImages.GetComponent<Image> ().sprite = EngineSpeedSprite[3];
			speed = 180.5f;
		}

		//For Coashs Gradings
		if (PlayerPrefs.GetInt ("Coach") == 0) {
			CoachsImages.GetComponent<Image>().sprite = CoachsSprite [0];
			coachs = 2;
		} else if (PlayerPrefs.GetInt ("Coach") == 1) {
			CoachsImages.GetComponent<Image>().sprite = CoachsSprite [1];
			coachs = 4;
		} else if (PlayerPrefs.GetInt ("Coach") == 2) {
			CoachsImages.GetComponent<Image>().sprite = CoachsSprite [2];
			coachs = 8;
		} else if (PlayerPrefs.GetInt ("Coach") == 3) {
			CoachsImages.GetComponent<Image>().sprite = CoachsSprite [3];
			coachs = 12;
		} else {
			CoachsImages.GetComponent<Image>().sprite = CoachsSprite [3];
			coachs = 12;
		}

		//For Route Gradings
		if (PlayerPrefs.GetInt ("Route") == 0) {
			RouteImages.GetComponent<Image>().sprite = RouteSprite[0];
			route = 1;
		} else if (PlayerPrefs.GetInt ("Route") == 1) {
			RouteImages.GetComponent<Image>().sprite = RouteSprite [1];
			route = 3;
		} else if (PlayerPrefs.GetInt ("Route") == 2) {
			RouteImages.GetComponent<Image>().sprite = RouteSprite [2];
			route = 4;
		} else if (PlayerPrefs.GetInt ("Route") == 3) {
			RouteImages.GetComponent<Image>().sprite = RouteSprite[3];
			route = 6;
		}else{
			RouteImages.GetComponent<Image>().sprite = RouteSprite[3];
			route = 6;
		}

		// Starts at one less than the number of active objects tagged Trains and runs to coachs -
		// 1, so with no such object the first index is -1. For example, one Trains object and
		// coachs 4 activate indices 0 to 3.
		for (int i = GameObject.FindGameObjectsWithTag ("Trains").Length - 1; i < coachs; i++) {
			ForntWheel[i].SetActive(true);
			BackWheel[i].SetActive(true);
			ChaseTarget[i].SetActive(true);
			DropCollider[i].SetActive(true);
			PassengerTrain[i].SetActive(true);
			LookAtObject[i].SetActive(true);
			PickPassenger[i].SetActive(true);
			DropPassengers [i].SetActive (true);

		}


	}
	void Start () {
		
		TotalPassengers = GameObject.FindGameObjectsWithTag("Passengers").Length;
		PlayerPrefs.SetInt ("CameraTarget", 0);
		timer = TotalSeconds;
		// Restores normal time, since timeScale carries over from a scene left paused.
		Time.timeScale = 1;
	}
	public void paused(){
		pauseDialog.SetActive (true);
		Time.timeScale = 0;
	}
	public void Resume(){
		Time.timeScale = 1;
		pauseDialog.SetActive (false);
	}
	public void BackCameraView(){
		if (BackCamera.activeSelf) {
			BackCamera.SetActive (false);
			MainCamera.SetActive(true);
		} else {
			MainCamera.SetActive (false);
			BackCamera.SetActive(true);
		}
	}

	public void Horn(){
		
		audio.PlayOneShot (horn);
	}
	public void HeadLight(){
		if (HeadLights.activeSelf) {
			HeadLights.SetActive (false);
		} else {
			HeadLights.SetActive (true);
		}
	}
	/// <summary>
	/// Statics survive LoadLevel, so the shared flags are cleared before the current scene is
	/// reloaded.
	/// </summary>
	public void Restart(){
		Time.timeScale = 1;
		PickPassengers = 0;
		isDestination = false;
		isFail = false;
		loading.SetActive (true);
		Application.LoadLevel(Application.loadedLevel);
	}
	public void MainMenu(){
		Time.timeScale = 1;
		PickPassengers = 0;
		isDestination = false;
		isFail = false;
		Application.LoadLevel (0);
	}
	public void Exit(){
		Time.timeScale = 1;
		PickPassengers = 0;
		isDestination = false;
		isFail = false;
		Application.LoadLevel (0);
	}
	public void Next(){
		Time.timeScale = 1;
		PickPassengers = 0;
		Application.LoadLevel (0);
	}
	/// <summary>
	/// The win check happens only here, when the player closes the store that StopVehical opens.
	/// </summary>
	public void CloseStore(){
		Store.SetActive (false);
		if (CurrentFailCollider > route) {
			winDialog.SetActive (true);
			isComplete = true;
		}
	}
	public void UpGradeEngine(){
		// Each upgrade costs 1000 of YourTotalScore and stops at level 3. With less than 1000,
		// nothing happens.
		if (PlayerPrefs.GetInt ("YourTotalScore") >= 1000) {
			if (PlayerPrefs.GetInt ("Engine") < 3) {
				PlayerPrefs.SetInt ("YourTotalScore", PlayerPrefs.GetInt ("YourTotalScore") - 1000);
				PlayerPrefs.SetInt ("Engine", PlayerPrefs.GetInt ("Engine") + 1);
				UpGradeValues ();
				RouteUpgraded.SetActive(false);
				EngineUpgraded.SetActive (true);
				CoachUpgraded.SetActive(false);
			}
		} else {
			
		}
	}
	public void CrossStoreDialogs(){
		EngineUpgraded.SetActive (false);
		CoachUpgraded.SetActive (false);
		RouteUpgraded.SetActive (false);
	}
	public void UpGradeCoach(){
		if (PlayerPrefs.GetInt ("YourTotalScore") >= 1000) {
			if (PlayerPrefs.GetInt ("Coach") < 3) {
				PlayerPrefs.SetInt ("YourTotalScore", PlayerPrefs.GetInt ("YourTotalScore") - 1000);
				PlayerPrefs.SetInt ("Coach", PlayerPrefs.GetInt ("Coach") + 1);
				RouteUpgraded.SetActive(false);
				EngineUpgraded.SetActive (false);
				CoachUpgraded.SetActive(true);
				UpGradeValues ();

			}
		} else {

		}
	}
	public void UpGradeRoute(){
		if (PlayerPrefs.GetInt ("YourTotalScore") >= 1000) {
			if (PlayerPrefs.GetInt ("Route") < 3) {
				PlayerPrefs.SetInt ("YourTotalScore", PlayerPrefs.GetInt ("YourTotalScore") - 1000);
				PlayerPrefs.SetInt ("Route", PlayerPrefs.GetInt ("Route") + 1);
				// route still holds the old value here, because UpGradeValues runs only below. The
				// block applies when the train has already passed its last station.
				if (CurrentFailCollider > route) {
					FailColliders [CurrentFailCollider - 1].SetActive (false);
					Debug.Log ("Is There");
					foreach (GameObject item in GameObject.FindGameObjectsWithTag ("Weagon")) {
				// For each Weagon, child 2's child 4 is handled as in StopVehical. An empty child
				// 0 is destroyed and child 1 shown; otherwise child 0 is shown.
				if (item.transform.GetChild (2).GetChild (4).GetChild (0).childCount == 0) {
					item.transform.GetChild (2).GetChild (4).GetChild (1).gameObject.SetActive (true);
							Destroy(item.transform.GetChild (2).GetChild (4).GetChild (0).gameObject);
						} else {
								item.transform.GetChild (2).GetChild (4).GetChild (0).gameObject.SetActive (true);
						}
					}
				}
				UpGradeValues ();
				RouteUpgraded.SetActive(true);
				EngineUpgraded.SetActive (false);
				CoachUpgraded.SetActive(false);
			}
		} else {

		}
	}

	// Update is called once per frame
	void Update () {

		// The throttle unlocks only when no Passengers-tagged object remains, at least one was
		// picked up and no station stop is in progress. The horn plays only on the frame it
		// switches from disabled to enabled.
		if (GameObject.FindGameObjectsWithTag ("Passengers").Length == 0 && PickPassengers != 0 && !isStopForNextStation) {
			if (!racebar.GetComponent<Scrollbar> ().enabled) {
				audio.PlayOneShot (horn);
			} 
				racebar.GetComponent<Scrollbar> ().enabled = true;

			
		} else {
			racebar.GetComponent<Scrollbar> ().enabled = false;
		}


		// engineSpeed moves toward the slider by a fixed step each frame: down 0.01 while braking
		// or 0.005 otherwise, and up 0.002. Each coach's spline speed is engineSpeed * (speed /
		// coachs) / 2, so speed 90.5, 2 coaches and engineSpeed 0.5 give 0.5 * 45.25 / 2 =
		// 11.3125. TrainSpeed keeps the value of the last coach found.
		if (racebar.value != engineSpeed) {
			if (racebar.value < engineSpeed && engineSpeed>0) {
				if (applyBrack) {
					engineSpeed = engineSpeed - 0.01f;
				} else {
					engineSpeed = engineSpeed - 0.005f;
				}
				foreach (GameObject item in GameObject.FindGameObjectsWithTag ("Coachs")) {
					item.GetComponent<SplineController> ().Speed = (engineSpeed * (this.speed/ coachs))/2;
					TrainSpeed = item.GetComponent<SplineController>().Speed;

				}
				
			} else if (racebar.value >= engineSpeed) {
				applyBrack = false;
				engineSpeed = engineSpeed + 0.002f;
				foreach (GameObject item in GameObject.FindGameObjectsWithTag ("Coachs")) {
					item.GetComponent<SplineController> ().Speed = (engineSpeed * (this.speed/ coachs))/2;
					TrainSpeed = item.GetComponent<SplineController>().Speed;
				}
			}

		}

		// The displayed speed is four times TrainSpeed, truncated, so 11.3125 shows as 45.
		float speed = TrainSpeed * 4;
		SpeedText.text = string.Empty+(int)speed;

		if (CurrentFailCollider < route) {
			// The distance to the next station is divided by 250 and cut to four characters: 1234
			// units become 4.936 and show as "4.93 KM". Once every station is passed, the text is
			// left unchanged.
			float distance = Vector3.Distance (Train.position, Stations [CurrentFailCollider].position);

			string mDistance = string.Empty + distance / 250;

			DistanceText.text = mDistance.Substring (0, Mathf.Min (4, mDistance.Length))+" KM";
		}
		passengersText.text = string.Empty+PickPassengers+" / "+ coachs * 20;
		CashText.text = string.Empty + PlayerPrefs.GetInt ("YourTotalScore");
		StoreCashText.text = string.Empty +PlayerPrefs.GetInt ("YourTotalScore");

		// Cleared at once so a failure opens the loss dialog only once. Setting timeScale to 0
		// also freezes the countdown, since Time.deltaTime becomes 0.
		if (isFail) {
			isFail = false;
			ShowLossDialog ();
		}

		if (!isFinishedLevel) {
			timer -= Time.deltaTime;
			TotalSeconds = (int)timer;
		}


		if(!isComplete && !stopTimer)Timer ();

		// Clearing isDestination here keeps the arrival sequence from being scheduled again on
		// later frames while the train stays slow.
		if (isDestination && TrainSpeed < 0.3f) {
			isDestination = false;
			audio.PlayOneShot (horn);
			Invoke ("StopVehical", 0.15f);
			Invoke ("CameraSwich", .5f);
		}
		// Update reopens the win dialog and schedules ScoreController on every frame until
		// ScoreController clears isComplete 0.2 s later.
		if (isComplete) {
			winDialog.SetActive (true);
			Invoke ("ScoreController", 0.2f);
		}
	}

	/// <summary>
	/// Runs 0.5 s after an arrival and hands off to Succes through a zero-delay Invoke.
	/// </summary>
	void CameraSwich(){
		isVideoDialog = false;
		isVihecalStop = false;
		Invoke ("Succes", 0f);
	}
	/// <summary>
	/// Brake button. Zeroing the slider makes Update ease engineSpeed down at the braking rate, and
	/// the brake sound plays only above a TrainSpeed of 9.
	/// </summary>
	public void StopTrain(){
		applyBrack = true;

		if(TrainSpeed > 9f)audio.PlayOneShot (brackClip);
		racebar.value = 0;
	}
	public void ShowLossDialog(){
			loseDialog.SetActive(true);
			Time.timeScale = 0;
	}
		/// <summary>
		/// When lenght differs from targetPostion, clears isComplete and the stop flags. When they
		/// match, it only clears isDestination.
		/// </summary>
		void Succes(){

		isDestination = false;
        if (lenght == targetPostion)
        {
        }
        else
        {
			isComplete = false;
			isVideoDialog = true;
			isVihecalStop = false;
        }
	}

	/// <summary>
	/// Runs 0.15 s after an arrival. Before the last station it disables that station's fail
	/// collider, advances the stop count and updates wagon child slots 5 and 4; after it, only the
	/// count and slot 5 change. The store opens after 4 s and the throttle may unlock after 7 s,
	/// both on scaled time.
	/// </summary>
	void StopVehical(){
		isStopForNextStation = true;
		racebar.GetComponent<Scrollbar> ().enabled = false;
			if (CurrentFailCollider < route) {
				FailColliders [CurrentFailCollider].SetActive (false);
				CurrentFailCollider++;
				foreach (GameObject item in GameObject.FindGameObjectsWithTag("Weagon")) {
					// A slot whose child 0 has no children is replaced by child 1; otherwise child
					// 0 is shown.
					if (item.transform.GetChild (2).GetChild (5).GetChild (0).childCount == 0) {
						item.transform.GetChild (2).GetChild (5).GetChild (1).gameObject.SetActive (true);
						Debug.Log ("In Stop Vehical True Condition");
						Destroy(item.transform.GetChild (2).GetChild (5).GetChild (0).gameObject);
					} else {
						Debug.Log ("In Stop Vehical");
						item.transform.GetChild (2).GetChild (5).GetChild (0).gameObject.SetActive (true);
					}
					if (item.transform.GetChild (2).GetChild (4).GetChild (0).childCount == 0) {
						item.transform.GetChild (2).GetChild (4).GetChild (1).gameObject.SetActive (true);
						Destroy(item.transform.GetChild (2).GetChild (4).GetChild (0).gameObject);
					} else {
						item.transform.GetChild (2).GetChild (4).GetChild (0).gameObject.SetActive (true);
					}
				}
			} else {
			CurrentFailCollider++;
				foreach (GameObject item in GameObject.FindGameObjectsWithTag("Weagon")) {
					if (item.transform.GetChild (2).GetChild (5).GetChild (0).childCount == 0) {
						item.transform.GetChild (2).GetChild (5).GetChild (1).gameObject.SetActive (true);
						Destroy(item.transform.GetChild (2).GetChild (5).GetChild (0).gameObject);
					} else {
						item.transform.GetChild (2).GetChild (5).GetChild (0).gameObject.SetActive (true);
					}
				}

			}
		isVihecalStop = true;
		Invoke ("ActiveStore", 4);
		Invoke ("ActiveControlForNext", 7);

	}
	void ActiveControlForNext(){
		// Lets Update enable the throttle again, once the passenger conditions also hold.
		isStopForNextStation = false;
	}
	void ActiveStore(){
		Store.SetActive (true);
	}
	void ScoreController(){
		// Clearing isComplete stops Update from reopening the win dialog and rescheduling this
		// method.
		isComplete = false;
		isScoreUpdate = true;
		Invoke ("DisplayTotalScore", 0f);

	}
	/// <summary>
	/// Adds 500 to YourTotalScore and raises OpenLevels by one.
	/// </summary>
	void DisplayTotalScore(){
		if (isTotalScore) {
			isTotalScore = false;
			Debug.Log ("DisplayTotalScore");
			PlayerPrefs.SetInt ("YourTotalScore", PlayerPrefs.GetInt ("YourTotalScore") + 500);
			if (PlayerPrefs.GetInt ("OpenLevels") == 0) {
				PlayerPrefs.SetInt ("OpenLevels", 1);
			} else {
				PlayerPrefs.SetInt ("OpenLevels", PlayerPrefs.GetInt ("OpenLevels") + 1);
			}

		}
	}
	void Timer(){
		if (timer> 0) {
			// Minutes and seconds come from the truncated timer, so 125.9 s gives 2 and 5, shown
			// as "02 : 05". At zero or below, the text stays as last set.
			min = (int)timer/60;
			sec = (int)timer%60;
			minsString = string.Empty+min;
			secString = string.Empty+sec;

			// Seconds below 10 are zero-padded, and red only within the last minute. For example,
			// 7.4 s left shows "00 : 07".
			if(sec<10){
				secString = "0"+secString;
			}
			if(sec<10 && min ==0){
				timeText.color = Color.red;
            }
			if(min<10){
				minsString = "0"+minsString;
			}
			timeText.text = minsString +" : "+secString;

		} else {
		}
	}
}
