/*
 * Runs one race's timer and result screen. Update counts elapsed time and shows the star total,
 * and trigger contacts with star pickups raise the star count. Crossing the finish line stops the
 * timer, disables the car controller and opens the level-complete panel. The result branch takes
 * the placing from AICarsPosition.hitFinishLine, saves progress keys and reports scores and
 * achievements through the Social API. Awake and Start restore the reverse-camera choice and the
 * next-level button from PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class Racelevel : MonoBehaviour {

	public GameObject lvlcomplete, reverseCam, noreverseCam;
	public UILabel noteTime, finalTime, finalPostion, totalstars;
	float timer;
	string timeFormat;
	public AudioClip starSound;

	public int stars;
	public GameObject star1, star2, star3, starearned1, starearned2, starearned3;
	public CarControllerV2 car;
	public GameObject nextButton;

	public GameObject kgfMapsystem, characterCheering;

	/// <summary>
	/// Cleared in Start, so the timer runs from the race's start until the finish line.
	/// </summary>
	public bool stopTimer = true;


    void Start()
    {
		// The cheering character is removed 15 seconds after the race starts.
		Destroy (characterCheering, 15);
		stopTimer = false;

		// Any first-place finish stores nextButton as 1, so from then on the button shows at the
		// start of every race using this script.
		int nextButtonOn = PlayerPrefs.GetInt ("nextButton");
		if (nextButtonOn == 1) {
			nextButton.SetActive (true);
		} else {
			nextButton.SetActive (false);
		}
    }
	void Awake()
	{
			int reverseCam = PlayerPrefs.GetInt ("ReverseCam");
			if (reverseCam == 0) {
				this.reverseCam.SetActive (true);
				noreverseCam.SetActive (false);
			} else {
				this.reverseCam.SetActive (false);
				noreverseCam.SetActive (true);
			}
	}


		
	/// <summary>
	/// Colliders are matched by object name, so a star or finish line renamed in the scene no
	/// longer reaches its branch.
	/// </summary>
	void OnTriggerEnter (Collider col) {
		
		if (col.gameObject.name == "Star1") {
			audio.PlayOneShot (starSound);
			stars ++;
			star1.SetActive (false);
		} 
		if (col.gameObject.name == "Star2") {
			audio.PlayOneShot (starSound);
			stars ++;
			star2.SetActive (false);
		} 
		if (col.gameObject.name == "Star3") {
			audio.PlayOneShot (starSound);
			stars ++;
			star3.SetActive (false);
		} 
       if (col.gameObject.name == "FinishLine")
		   {
			    print("You finished " + AICarsPosition.hitFinishLine); 
			    int finalposition = AICarsPosition.hitFinishLine;

		    	// Stopping the timer freezes timeFormat, which Update would otherwise keep
		    	// changing, so the value shown and saved here is the finishing time.
		    	stopTimer = true;

			    finalTime.text = timeFormat;

			    car.enabled = false;
 				
 				lvlcomplete.SetActive (true);
				
				if (finalposition == 1) {
					PlayerPrefs.SetInt ("6unlocked", 1);
					PlayerPrefs.SetInt ("nextButton", 1);
					nextButton.SetActive (true);
					finalPostion.text = "1st";
					// Stores the time unconditionally, replacing any earlier value under this key.
					PlayerPrefs.SetString ("Level5Time", timeFormat);
					PlayerPrefs.SetInt ("RaceWins", PlayerPrefs.GetInt ("RaceWins") + 1);
					// The cast truncates to whole seconds before scaling by 1000; e.g. timer 125.7
					// becomes 125 and reports 125000.
					long realscore = (long)timer;
					Social.ReportScore(realscore*1000, "LEADERBOARD_ID_PLACEHOLDER", (bool success) => 
					{
						if(success){
							Debug.Log("Time posted to leaderboard Level 1");
						}
						else{
							Debug.Log("Failed to post");
						}
					});
			
					Social.ReportProgress("ACHIEVEMENT_BEAT_COMPUTER_ID_PLACEHOLDER", 100.0, (bool success) => 
					{
						if(success){
							Debug.Log("Unlocked beat the computer achievement");
						}
						else{
							Debug.Log("Failed to unlock achievement");
						}
					});

				}
				if (finalposition == 2) {
					finalPostion.text = "2nd";
				}
				if (finalposition == 3) {
					finalPostion.text = "3rd";
				}
				if (finalposition == 4) {
					finalPostion.text = "4th";
				}
				

				// Each count writes only its own key and shows that many earned stars; a count
				// above 3 shows none.
				if (stars == 1) {
					starearned1.SetActive (true);
					PlayerPrefs.SetInt ("lvl5star1", 1);
				}
				if (stars == 2) {
					starearned1.SetActive (true);
					starearned2.SetActive (true);
					PlayerPrefs.SetInt ("lvl5star2", 1);
				}
				if (stars == 3) {
					starearned3.SetActive (true);
					starearned2.SetActive (true);
					starearned1.SetActive (true);
					PlayerPrefs.SetInt ("lvl5star3", 1);
				}
				if (stars == 3 && finalposition == 1){
					Social.ReportProgress("ACHIEVEMENT_CHAMPION_ID_PLACEHOLDER", 100.0, (bool success) => 
					{
						if(success){
							Debug.Log("Unlocked champion achievement");
						}
						else{
							Debug.Log("Failed to unlock achievement");
						}
					});
				}
		}
	}

	void  OnCollisionEnter  ( Collision col  ) {
		if (col.gameObject.name == "Character_cheering") {
			Social.ReportProgress("ACHIEVEMENT_ACCIDENT_ID_PLACEHOLDER", 100.0, (bool success) => 
			{
				if(success){
					Debug.Log("Unlocked an accident maybe achievement");
				}	
				else{
					Debug.Log("Failed to unlock achievement");
				}
			});
		}
	}
     void Update () {

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel ("SelectLevel");
		}

	        if (!stopTimer){
		        timer += Time.deltaTime;

		        // E.g. timer 125.7: minutes 2, seconds 5, giving 02:05; minutes is not capped, so
		        // 100 minutes prints as 100.
		        float minutes = Mathf.Floor (timer / 60);
		        float seconds = Mathf.Floor (timer % 60);
		        timeFormat = string.Format ("{0:00}:{1:00}", minutes, seconds);

		        noteTime.text = timeFormat;

			
	    } 
		totalstars.text = stars + "/3";
	
	}
		
	
}
