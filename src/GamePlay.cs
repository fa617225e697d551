/*
 * Runs one driving level on the player car: a per-frame clock while the run is live, trigger and
 * collision handlers keyed on the other object's name, and the finish sequence. The terrain crash,
 * the game-over collider, running out of fuel and the finish line each disable the car and set
 * stopTimer, which freezes the clock. On finish the run time is animated into finalTime by two
 * iTween value tweens. The time, star count and next-level unlock are then written to PlayerPrefs
 * and, when signed in, to a leaderboard. Terrain deaths also feed an interstitial-ad rotation
 * through a static counter that outlives the scene.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Analytics;
using UnityEngine.SocialPlatforms;
using GoogleMobileAds;

public class GamePlay : MonoBehaviour {



	
	public GameObject gameoverPanel;
	public GameObject explosion;
	public GameObject destructionSmoke;
	public GameObject lvlcomplete;
	public GameObject playerCar;
	public CarControllerV2 car;
	public GameObject reverseCam;
	public GameObject noreverseCam;
	public UILabel noteTime;
	public UILabel finalTime;
	public bool stopTimer;
	public AudioClip starSound;
	public int stars;
	public UILabel totalstars;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	public GameObject starearned1;
	public GameObject starearned2;
	public GameObject starearned3;
	public GameObject secretStar2;
	public GameObject secretStar3;
	public string levelName;
	/// <summary>
	/// Seconds of play since the scene loaded. Update advances it by Time.deltaTime only while
	/// stopTimer is false, so a zero timeScale holds it too.
	/// </summary>
	float timer;
	string timeFormat;
	private InterstitialAd interstitial;
	private GameObject musicmanager;
	float minutes;
	float seconds;
	public GameObject movestarlocation;



	public bool DestinationStartFlag;
	public bool DestinationReachedFlag;
	public string StartTime;
	public string EndTime;
	/// <summary>
	/// Whole minutes and seconds frozen at the finish trigger. The finish tweens count up to them,
	/// and DisablePlayer prints them.
	/// </summary>
	public float EndMinutes;
	public float EndSeconds;
	/// <summary>
	/// Running values of the two finish tweens, shown in finalTime while the count-up plays.
	/// </summary>
	public float ChangingMinutes;
	public float ChangingSeconds;
	/// <summary>
	/// Static, so other scripts can read the count stored at the last finish. Start resets it to 0,
	/// and the finish sets it only when exactly 1, 2 or 3 stars are held.
	/// </summary>
	public static int StarsCollectedNumber = 0;
	public GameObject outofgastext;
	public GameObject tutorial;
	public EnergyBar energyBar;
	/// <summary>
	/// Static death flag for other scripts. Fuel loss and the terrain crash set it, and Start
	/// clears it.
	/// </summary>
	public static bool isDead;
	/// <summary>
	/// Static, so it survives scene loads and counts terrain deaths across levels for the ad
	/// rotation in OnCollisionEnter.
	/// </summary>
	private static int showinterstitial;
	// Use this for initialization
	void Start()
	{
		levelName = Application.loadedLevelName;
		isDead = false;
		// The music object is found by name and destroyed, so it does not carry into the level.
		musicmanager = GameObject.Find ("MusicManager");
		Destroy (musicmanager);
		minutes = 0;
		seconds = 0;
		DestinationStartFlag = false;
		DestinationReachedFlag = false;
		EndMinutes = 0f;
		EndSeconds = 0f;
		ChangingMinutes = 0;
		ChangingSeconds = 0;
		StarsCollectedNumber = 0;

		if (levelName == "Level1") {
			// GetInt returns 0 for a missing key, so a fresh install gets the tutorial. A
			// timeScale of 0 pauses physics and the deltaTime-driven clock until onEndTutorial
			// sets it back to 1.
			int Tutorial  = PlayerPrefs.GetInt ("firstrun");
			if (Tutorial == 0) {

				Time.timeScale = 0;
				tutorial.SetActive (true);
				PlayerPrefs.SetInt ("firstrun", 1);
			} else {
				Time.timeScale = 1;
				tutorial.SetActive (false);

			}
		}
	}
	/// <summary>
	/// Awake runs before Start, so the interstitial starts loading and the camera is chosen before
	/// the first frame.
	/// </summary>
	void Awake(){

		interstitial = new InterstitialAd ("ADMOB_INTERSTITIAL_AD_UNIT_ID");
		AdRequest request = new AdRequest.Builder ().Build ();
		interstitial.LoadAd (request);

		// A missing ReverseCam key reads as 0, which selects reverseCam.
		int Reverse = PlayerPrefs.GetInt ("ReverseCam");

		if (Reverse == 0) {
			reverseCam.SetActive (true);
			noreverseCam.SetActive (false);
		} else {
			reverseCam.SetActive (false);
			noreverseCam.SetActive (true);
		}

	}
	/// <summary>
	/// iTween onupdate callback for the minutes tween. It takes the running value and redraws
	/// finalTime together with the current seconds. The {0:00} format rounds a float, so 1.6 shows
	/// as 02.
	/// </summary>
	public void TimeIncrementerMinutes (float NewMinutes) {
	
		ChangingMinutes = NewMinutes;

		finalTime.text = System.String.Format("{0:00}:{1:00}",ChangingMinutes,ChangingSeconds);

	}

	/// <summary>
	/// onupdate callback for the seconds tween. The int cast truncates, so 4.9 shows as 04 while
	/// the tween climbs.
	/// </summary>
	void TimeIncrementerSeconds (float NewSeconds) {

		ChangingSeconds = (int)NewSeconds;

		finalTime.text = System.String.Format("{0:00}:{1:00}",ChangingMinutes,ChangingSeconds);

		
	}
	/// <summary>
	/// iTween oncomplete target. Both tweens name it, so it can run twice. It shows the time that
	/// was counted, then hides the car.
	/// </summary>
	void DisablePlayer() {
	
	
		finalTime.text = System.String.Format("{0:00}:{1:00}",EndMinutes,EndSeconds);
		playerCar.SetActive (false);

	}
	/// <summary>
	/// Closes the first-run tutorial and restarts the time that Start paused.
	/// </summary>
	public void onEndTutorial(){


		tutorial.SetActive (false);
		Time.timeScale = 1;

	}
	// Update is called once per frame
	void Update()
	{
		// EnergyBar raises this static flag. Clearing it at the end of the block makes the life
		// deduction and game-over run once per empty tank.
		if (EnergyBar.outofgas == true) {
		


			isDead = true;
			energyBar.enabled = false;
			// Lives are kept in PlayerPrefs so the level-select screen can read them. GetInt
			// yields 0 when the key is unset, so the stored count can go below zero.
			PlayerPrefs.SetInt ("TotalLives",PlayerPrefs.GetInt ("TotalLives")-1);
			outofgastext.SetActive (true);
			car.enabled = false;
			gameoverPanel.SetActive (true);
			stopTimer = true;
			EnergyBar.outofgas = false;

			


		}

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			
				// Escape leaves the level at once, with lives and saved progress unchanged.
				Application.LoadLevel("SelectLevel");
			
		}


		if (Input.GetKey(KeyCode.Keypad0))
		{
			PlayerPrefs.DeleteAll();
			
		}


		if (!stopTimer) {


			// Example: a timer of 125.7 gives minutes 2 and seconds 5, shown as 02:05.
			timer += Time.deltaTime;
			minutes = Mathf.Floor(timer / 60);
			seconds = Mathf.Floor(timer % 60);
			timeFormat = System.String.Format ("{0:00}:{1:00}", minutes, seconds);
			noteTime.text = timeFormat;

			// StartTime takes the clock string from the first timed frame only.
			if (!DestinationStartFlag) {
			
				StartTime = timeFormat;
				DestinationStartFlag = true;
			}

			if (DestinationReachedFlag) {
			
				DestinationReachedFlag = false;
			}
		}

		// Redrawn every frame from the count that OnTriggerEnter increments.
		totalstars.text = stars+"/3";


		// In Level6, each secret star is deactivated whenever its matching regular star object is
		// inactive.
		if (levelName == "Level6") {
		
			if (!star2.activeSelf) {
				
				secretStar2.SetActive (false);

			}

			if (!star3.activeSelf) {
				
				secretStar3.SetActive (false);
				
			}
		
		}
	}



	/// <summary>
	/// Each case is picked by the entered object's GameObject name, so renaming a scene object
	/// drops its behaviour.
	/// </summary>
	void OnTriggerEnter (Collider colt) {
		
		
		
		if (colt.gameObject.name == "Collider_GameOver") {
		
			
			
			// Unlike the terrain crash, this path leaves isDead, TotalLives and the ad counter
			// unchanged.
			car.enabled = false;
			gameoverPanel.SetActive (true);
			stopTimer = true;
			explosion.SetActive (true);
			destructionSmoke.SetActive (true);
			
		}

		if (colt.gameObject.name == "Secret_Passage") {
		
		
			// Moves the car to a fixed local position, facing 30 degrees about the vertical axis.
			playerCar.transform.localPosition = new Vector3 (679, -44, -547);
			playerCar.transform.rotation = Quaternion.Euler (0, 30, 0);
		
		}
		if (colt.gameObject.name == "Star1") {

			Soundmanager.Static.onCollectStar();
			stars = stars+1;
			// The regular star object is sent toward the HUD location over 100 seconds and stays
			// active; its collider is switched off so that it counts once.
			colt.enabled = false;
			iTween.MoveTo(star1,movestarlocation.transform.position,100);
			
		}

		if (colt.gameObject.name == "Star2") {

			Soundmanager.Static.onCollectStar();
			stars = stars+1;
			colt.enabled = false;
			iTween.MoveTo(star2,movestarlocation.transform.position,100);
			
		}

		if (colt.gameObject.name == "Star3") {

			Soundmanager.Static.onCollectStar();
			stars = stars+1;
			colt.enabled = false;
			iTween.MoveTo(star3,movestarlocation.transform.position,100);
			
		}

		if (colt.gameObject.name == "SecretStar2") {
		
			Soundmanager.Static.onCollectStar();
			stars = stars+1;
			// Secret stars are deactivated outright instead of being tweened to the HUD.
			secretStar2.SetActive(false);

		}

		if (colt.gameObject.name == "SecretStar3") {
			
			Soundmanager.Static.onCollectStar();
			stars = stars+1;
			secretStar3.SetActive(false);
			
		}
		
		
		
		//level finished
		if (colt.gameObject.name == "Level_Finish") {
			// The energy bar and car are switched off first, so fuel and driving stop once the
			// line is crossed. stopTimer then keeps Update from changing minutes and seconds,
			// which are copied below.
			energyBar.enabled = false;
			Soundmanager.Static.Playclapsound();
			EndTime = timeFormat;
			DestinationReachedFlag = true;
			car.enabled = false;
			stopTimer = true;
			lvlcomplete.SetActive (true);
		
			EndMinutes = minutes;
			EndSeconds = seconds;

			// Both tweens start at 0 and last 1 second, each driving its own onupdate handler. For
			// a 2:05 finish, minutes climb from 0 to 2 and seconds from 0 to 5 over the same
			// second, so finalTime counts up to 02:05.
			iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", EndMinutes, "time", 1f, "onupdate", "TimeIncrementerMinutes","oncomplete","DisablePlayer"));
			iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", EndSeconds, "time", 1f, "onupdate", "TimeIncrementerSeconds","oncomplete","DisablePlayer"));
		
			// Level5 has no branch here: it is the race, and Racelevel saves its time, unlock and stars.
			if (levelName == "Level1") {
				
				PlayerPrefs.SetString ("Level1Time", timeFormat);
				// Finishing level N unlocks N+1. Level4 and Level6 write "5unlocked" and
				// "7unlocked"; Racelevel writes "6unlocked" when the race is won.
				PlayerPrefs.SetInt ("2unlocked",1);
				// The score is whole seconds expressed in milliseconds. A timer of 83.9 becomes 83
				// and is reported as 83000.
				long TimeLeader = (long)timer;
				// Nothing is sent when the player is not signed in, and the result callback only
				// logs.
				if (Social.localUser.authenticated)
				{
					// Post score
					Social.ReportScore(TimeLeader*1000, "LEADERBOARD_ID_LEVEL1", (bool success) =>
					                   {
						// Handle success or failure
						
						if (success) {
							Debug.Log("Time posted to leaderboard");
							
						} else {
							Debug.Log("Failed to post");
							
						}
					});
				}
				
			}
			
			
			if (levelName == "Level2") {
				
				PlayerPrefs.SetString ("Level2Time", timeFormat);
				PlayerPrefs.SetInt ("3unlocked",1);
				long TimeLeader = (long)timer;
				if (Social.localUser.authenticated)
				{
					// Post score
					Social.ReportScore(TimeLeader*1000, "LEADERBOARD_ID_LEVEL2", (bool success) =>
					                   {
						// Handle success or failure
						
						if (success) {
							Debug.Log("Time posted to leaderboard");
							
						} else {
							Debug.Log("Failed to post");
							
						}
					});
				}
				
			}
			
			if (levelName == "Level3") {
				
				PlayerPrefs.SetString ("Level3Time", timeFormat);
				PlayerPrefs.SetInt ("4unlocked",1);
				long TimeLeader = (long)timer;
				if (Social.localUser.authenticated)
				{
					// Post score
					Social.ReportScore(TimeLeader*1000, "LEADERBOARD_ID_LEVEL3", (bool success) =>
					                   {
						// Handle success or failure
						
						if (success) {
							Debug.Log("Time posted to leaderboard");
							
						} else {
							Debug.Log("Failed to post");
							
						}
					});
				}
				
			}
			
			if (levelName == "Level4") {
				
				PlayerPrefs.SetString ("Level4Time", timeFormat);
				PlayerPrefs.SetInt ("5unlocked",1);
				long TimeLeader = (long)timer;
				if (Social.localUser.authenticated)
				{
					// Post score
					Social.ReportScore(TimeLeader*1000, "LEADERBOARD_ID_LEVEL4", (bool success) =>
					                   {
						// Handle success or failure
						
						if (success) {
							Debug.Log("Time posted to leaderboard");
							
						} else {
							Debug.Log("Failed to post");
							
						}
					});
				}
				
			}
			
			if (levelName == "Level6") {
				
				PlayerPrefs.SetString ("Level6Time", timeFormat);
				PlayerPrefs.SetInt ("7unlocked",1);
				long TimeLeader = (long)timer;
				if (Social.localUser.authenticated)
				{
					// Post score
					Social.ReportScore(TimeLeader*1000, "LEADERBOARD_ID_LEVEL6", (bool success) =>
					                   {
						// Handle success or failure
						
						if (success) {
							Debug.Log("Time posted to leaderboard");
							
						} else {
							Debug.Log("Failed to post");
							
						}
					});
				}
				
			}
			
			if (levelName == "Level7") {
				
				PlayerPrefs.SetString ("Level7Time", timeFormat);
				PlayerPrefs.SetInt ("8unlocked",1);
				long TimeLeader = (long)timer;
				if (Social.localUser.authenticated)
				{
					// Post score
					Social.ReportScore(TimeLeader*1000, "LEADERBOARD_ID_LEVEL7", (bool success) =>
					                   {
						// Handle success or failure
						
						if (success) {
							Debug.Log("Time posted to leaderboard");
							
						} else {
							Debug.Log("Failed to post");
							
						}
					});
				}
				
			}
			
			if (levelName == "Level8") {
				
				PlayerPrefs.SetString ("Level8Time", timeFormat);
				PlayerPrefs.SetInt ("9unlocked",1);
				long TimeLeader = (long)timer;
				if (Social.localUser.authenticated)
				{
					// Post score
					Social.ReportScore(TimeLeader*1000, "LEADERBOARD_ID_LEVEL8", (bool success) =>
					                   {
						// Handle success or failure
						
						if (success) {
							Debug.Log("Time posted to leaderboard");
							
						} else {
							Debug.Log("Failed to post");
							
						}
					});
				}
				
			}
			
			
			
			// Only the branch equal to the count runs. With five star names handled, a count above
			// 3 saves nothing. Only the key for the count reached is written; for example, two
			// stars in Level3 set lvl3star2, and LevelSelect lights the lower icons from the
			// higher key.
			if (stars == 1) {
				
				starearned1.SetActive (true);
				StarsCollectedNumber = 1;
				
				if (levelName == "Level1") {
					
					PlayerPrefs.SetInt ("lvl1star1", 1);
					
				}
				
				if (levelName == "Level2") {
					
					PlayerPrefs.SetInt ("lvl2star1", 1);
					
				}

				if (levelName == "Level3") {

					PlayerPrefs.SetInt ("lvl3star1", 1);
					
				}

				if (levelName == "Level4") {
					
					PlayerPrefs.SetInt ("lvl4star1", 1);
					
				}

				if (levelName == "Level6") {
				
					PlayerPrefs.SetInt ("lvl6star1", 1);

				}

				if (levelName == "Level7") {
				
					PlayerPrefs.SetInt ("lvl7star1", 1);

				}

				if (levelName == "Level8") {
				
					PlayerPrefs.SetInt ("lvl8star1", 1);

				}


			}
			if (stars == 2) {
				
				starearned1.SetActive (true);
				starearned2.SetActive (true);
				StarsCollectedNumber = 2;
				
				if (levelName == "Level1") {
					
					PlayerPrefs.SetInt ("lvl1star2", 1);
					
				}

				if (levelName == "Level2") {
					
					PlayerPrefs.SetInt ("lvl2star2", 1);
					
				}

				if (levelName == "Level3") {
					
					PlayerPrefs.SetInt ("lvl3star2", 1);
					
				}

				if (levelName == "Level4") {
					
					PlayerPrefs.SetInt ("lvl4star2", 1);
					
				}

				if (levelName == "Level6") {
					
					PlayerPrefs.SetInt ("lvl6star2", 1);
					
				}

				if (levelName == "Level7") {
					
					PlayerPrefs.SetInt ("lvl7star2", 1);
					
				}

				if (levelName == "Level8") {
					
					PlayerPrefs.SetInt ("lvl8star2", 1);
					
				}

			}
			if (stars == 3) {
				
				starearned3.SetActive (true);
				starearned2.SetActive (true);
				starearned1.SetActive (true);
				StarsCollectedNumber = 3;
				if (levelName == "Level1") {
					
					PlayerPrefs.SetInt ("lvl1star3", 1);
					
				}

				if (levelName == "Level2") {
					
					PlayerPrefs.SetInt ("lvl2star3", 1);
					
				}

				if (levelName == "Level3") {
					
					PlayerPrefs.SetInt ("lvl3star3", 1);
					
				}

				if (levelName == "Level4") {
					
					PlayerPrefs.SetInt ("lvl4star3", 1);
					
				}

				if (levelName == "Level6") {
					
					PlayerPrefs.SetInt ("lvl6star3", 1);
					
				}

				if (levelName == "Level7") {
					
					PlayerPrefs.SetInt ("lvl7star3", 1);
					
				}

				if (levelName == "Level8") {
					
					PlayerPrefs.SetInt ("lvl8star3", 1);
					
				}

			}
		}
	}
	/// <summary>
	/// A crash into the object named Terrain ends the run. Renaming it to Over stops later contacts
	/// from matching, so this runs once per scene load.
	/// </summary>
	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.name == "Terrain") {

			// Ad rotation: deaths 1 and 2 show nothing, death 3 shows the AdMob interstitial if it
			// is loaded, and death 4 shows a Unity Ads video if one is ready. The counter then
			// returns to 0 whether or not the video showed.
			showinterstitial++;
			col.gameObject.name = "Over";
			isDead = true;
			PlayerPrefs.SetInt ("TotalLives",PlayerPrefs.GetInt ("TotalLives")-1);
			energyBar.enabled = false;
			car.enabled = false;
			gameoverPanel.SetActive (true);
			stopTimer = true;
			explosion.SetActive (true);
			destructionSmoke.SetActive (true);

			if(showinterstitial == 3){
				
				Debug.Log("Admob interstitial shown");
				if (interstitial.IsLoaded ()) {
					interstitial.Show ();
				}
			}else if(showinterstitial == 4){
				
				Debug.Log("Unity interstitial shown");
				showinterstitial = 0;
				if (UnityEngine.Advertisements.Advertisement.IsReady ())
				{
					UnityEngine.Advertisements.Advertisement.Show();
				}
			}
			
		}
	
	}
	
}
