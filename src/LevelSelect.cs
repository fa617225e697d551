/*
 * Drives the level-select screen from values the level scenes leave in PlayerPrefs. Start reads
 * the per-level unlock and star flags once and lights the star icons. Update rereads TotalLives
 * every frame, shows it and reapplies the button states through UnlockLevels. Level buttons show a
 * loading overlay and load their scene asynchronously. A finished rewarded video adds lives
 * through HandleShowResult, and the about and main panels are swapped by moving them between x
 * 1500 and the origin.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.SocialPlatforms;

public class LevelSelect : MonoBehaviour {



	/// <summary>
	/// Unlock flags cached once in Start: 1 means unlocked, and any other value means locked. They
	/// are not reread, so new unlocks appear only after the scene loads again.
	/// </summary>
	int isLevel2;
	int isLevel3;
	int isLevel4;
	int isLevel5;
	int isLevel6;
	int isLevel7;
	int isLevel8;

	public GameObject lvl1star1;
	public GameObject lvl1star2;
	public GameObject lvl1star3;
	public GameObject lvl2star1;
	public GameObject lvl2star2;
	public GameObject lvl2star3;
	public GameObject lvl3star1;
	public GameObject lvl3star2;
	public GameObject lvl3star3;
	public GameObject lvl4star1;
	public GameObject lvl4star2;
	public GameObject lvl4star3;
	public GameObject lvl5star1;
	public GameObject lvl5star2;
	public GameObject lvl5star3;
	public GameObject lvl6star1;
	public GameObject lvl6star2;
	public GameObject lvl6star3;
	public GameObject lvl7star1;
	public GameObject lvl7star2;
	public GameObject lvl7star3;
	public GameObject lvl8star1;
	public GameObject lvl8star2;
	public GameObject lvl8star3;
	public GameObject loadingspinner;
	public GameObject livespanel;
	public GameObject loading;
	public GameObject mainPanel;
	public UIPanel aboutPanel;
	public UILabel totallives;
	ShowOptions options;
	public string zoneId;
	public UIButton lvl1;
	public UIButton lvl2;
	public UIButton lvl3;
	public UIButton lvl4;
	public UIButton lvl5;
	public UIButton lvl6;
	public UIButton lvl7;
	public UIButton lvl8;
	/// <summary>
	/// Reread every frame, so lives granted by a rewarded video show up without reloading the
	/// scene.
	/// </summary>
	int Lives;
	void Update () {
		Lives = PlayerPrefs.GetInt ("TotalLives");
	
		totallives.text = ""+Lives;
		UnlockLevels ();
		if (Input.GetKey (KeyCode.D)) {
			PlayerPrefs.DeleteAll ();
		}
		// The spinner turns a fixed 3 degrees per frame, so its speed follows the frame rate.
		loadingspinner.transform.Rotate(0,0,3 );
	}
	// Use this for initialization
	void Start () {
		// The about panel starts at x 1500. onClickInfo and onClickOk swap its position with the
		// main panel.
		aboutPanel.transform.localPosition = new Vector2 (1500, 0);
		options = new ShowOptions();
		// The callback is attached here, before onClickWAtchVideo passes options to
		// Advertisement.Show.
		options.resultCallback = HandleShowResult;
		isLevel2 = PlayerPrefs.GetInt ("2unlocked");
		isLevel3 = PlayerPrefs.GetInt ("3unlocked");
		isLevel4 = PlayerPrefs.GetInt ("4unlocked");
		isLevel5 = PlayerPrefs.GetInt ("5unlocked");
		isLevel6 = PlayerPrefs.GetInt ("6unlocked");
		isLevel7 = PlayerPrefs.GetInt ("7unlocked");
		isLevel8 = PlayerPrefs.GetInt ("8unlocked");

		int Lvl1star1 = PlayerPrefs.GetInt ("lvl1star1");
		int Lvl1star2 = PlayerPrefs.GetInt ("lvl1star2");
		int Lvl1star3 = PlayerPrefs.GetInt ("lvl1star3");
		
		// A higher star key also lights every lower icon, so lvl1star3 alone still shows three
		// stars. GamePlay writes only the key for the count reached on each finish.
		if (Lvl1star1 == 1) {
			
			lvl1star1.SetActive (true);
			
			
		}
		if (Lvl1star2 == 1) {
			
			lvl1star1.SetActive (true);
			lvl1star2.SetActive (true);
			
		}
		if (Lvl1star3 == 1) {
			
			lvl1star1.SetActive (true);
			lvl1star2.SetActive (true);
			lvl1star3.SetActive (true);
			
		}
		
		
		int Lvl2star1 = PlayerPrefs.GetInt ("lvl2star1");
		int Lvl2star2 = PlayerPrefs.GetInt ("lvl2star2");
		int Lvl2star3 = PlayerPrefs.GetInt ("lvl2star3");
		
		if (Lvl2star1 == 1) {
			
			lvl2star1.SetActive (true);
			
			
		}
		if (Lvl2star2 == 1) {
			
			lvl2star1.SetActive (true);
			lvl2star2.SetActive (true);
			
		}
		if (Lvl2star3 == 1) {
			
			lvl2star1.SetActive (true);
			lvl2star2.SetActive (true);
			lvl2star3.SetActive (true);
			
		}

		int Lvl3star1 = PlayerPrefs.GetInt ("lvl3star1");
		int Lvl3star2 = PlayerPrefs.GetInt ("lvl3star2");
		int Lvl3star3 = PlayerPrefs.GetInt ("lvl3star3");
		
		if (Lvl3star1 == 1) {
			
			lvl3star1.SetActive (true);
			
			
		}
		if (Lvl3star2 == 1) {
			
			lvl3star1.SetActive (true);
			lvl3star2.SetActive (true);
			
		}
		if (Lvl3star3 == 1) {
			
			lvl3star1.SetActive (true);
			lvl3star2.SetActive (true);
			lvl3star3.SetActive (true);
			
		}

		int Lvl4star1 = PlayerPrefs.GetInt ("lvl4star1");
		int Lvl4star2 = PlayerPrefs.GetInt ("lvl4star2");
		int Lvl4star3 = PlayerPrefs.GetInt ("lvl4star3");
		
		if (Lvl4star1 == 1) {
			
			lvl4star1.SetActive (true);
			
			
		}
		if (Lvl4star2 == 1) {
			
			lvl4star1.SetActive (true);
			lvl4star2.SetActive (true);
			
		}
		if (Lvl4star3 == 1) {
			
			lvl4star1.SetActive (true);
			lvl4star2.SetActive (true);
			lvl4star3.SetActive (true);
			
		}

		int Lvl5star1 = PlayerPrefs.GetInt ("lvl5star1");
		int Lvl5star2 = PlayerPrefs.GetInt ("lvl5star2");
		int Lvl5star3 = PlayerPrefs.GetInt ("lvl5star3");
		
		if (Lvl5star1 == 1) {
			
			lvl5star1.SetActive (true);
			
			
		}
		if (Lvl5star2 == 1) {
			
			lvl5star1.SetActive (true);
			lvl5star2.SetActive (true);
			
		}
		if (Lvl5star3 == 1) {
			
			lvl5star1.SetActive (true);
			lvl5star2.SetActive (true);
			lvl5star3.SetActive (true);
			
		}

		int Lvl6star1 = PlayerPrefs.GetInt ("lvl6star1");
		int Lvl6star2 = PlayerPrefs.GetInt ("lvl6star2");
		int Lvl6star3 = PlayerPrefs.GetInt ("lvl6star3");
		
		if (Lvl6star1 == 1) {
			
			lvl6star1.SetActive (true);
			
			
		}
		if (Lvl6star2 == 1) {
			
			lvl6star1.SetActive (true);
			lvl6star2.SetActive (true);
			
		}
		if (Lvl6star3 == 1) {
			
			lvl6star1.SetActive (true);
			lvl6star2.SetActive (true);
			lvl6star3.SetActive (true);
			
		}

		int Lvl7star1 = PlayerPrefs.GetInt ("lvl7star1");
		int Lvl7star2 = PlayerPrefs.GetInt ("lvl7star2");
		int Lvl7star3 = PlayerPrefs.GetInt ("lvl7star3");
		
		if (Lvl7star1 == 1) {
			
			lvl7star1.SetActive (true);
			
			
		}
		if (Lvl7star2 == 1) {
			
			lvl7star1.SetActive (true);
			lvl7star2.SetActive (true);
			
		}
		if (Lvl7star3 == 1) {
			
			lvl7star1.SetActive (true);
			lvl7star2.SetActive (true);
			lvl7star3.SetActive (true);
			
		}

		int Lvl8star1 = PlayerPrefs.GetInt ("lvl8star1");
		int Lvl8star2 = PlayerPrefs.GetInt ("lvl8star2");
		int Lvl8star3 = PlayerPrefs.GetInt ("lvl8star3");
		
		if (Lvl8star1 == 1) {
			
			lvl8star1.SetActive (true);
			
			
		}
		if (Lvl8star2 == 1) {
			
			lvl8star1.SetActive (true);
			lvl8star2.SetActive (true);
			
		}
		if (Lvl8star3 == 1) {
			
			lvl8star1.SetActive (true);
			lvl8star2.SetActive (true);
			lvl8star3.SetActive (true);
			
		}


	}

	void UnlockLevels () {
	
		// With no lives, including a negative count, every button is disabled, Level1 included.
		// Otherwise Level1 is always open and the rest follow their cached flags.
		if (Lives > 0) {
		
			lvl1.isEnabled = true;

			if (isLevel2 == 1) {
			
				lvl2.isEnabled = true;
			
			} else {
			
				lvl2.isEnabled = false;
			
			}

			if (isLevel3 == 1) {
				
				lvl3.isEnabled = true;
				
			} else {
				
				lvl3.isEnabled = false;
				
			}

			if (isLevel4 == 1) {
				
				lvl4.isEnabled = true;
				
			} else {
				
				lvl4.isEnabled = false;
				
			}

			if (isLevel5 == 1) {
				
				lvl5.isEnabled = true;
				
			} else {
				
				lvl5.isEnabled = false;
				
			}
			if (isLevel6 == 1) {
				
				lvl6.isEnabled = true;
				
			} else {
				
				lvl6.isEnabled = false;
				
			}

			if (isLevel7 == 1) {
				
				lvl7.isEnabled = true;
				
			} else {
				
				lvl7.isEnabled = false;
				
			}
			if (isLevel8 == 1) {
				
				lvl8.isEnabled = true;
				
			} else {
				
				lvl8.isEnabled = false;
				
			}

		} else {
		
			lvl1.isEnabled = false;
			lvl2.isEnabled = false;
			lvl3.isEnabled = false;
			lvl4.isEnabled = false;
			lvl5.isEnabled = false;
			lvl6.isEnabled = false;
			lvl7.isEnabled = false;
			lvl8.isEnabled = false;


		}

	}

	void onClickHome () {
		Application.LoadLevel ("Menu");
	}
	void onClickInfo (){

		// Panels are shown and hidden by position only; neither is deactivated.
		aboutPanel.transform.localPosition = new Vector2 (0, 0);
		mainPanel.transform.localPosition = new Vector2 (1500, 0);
	}
	void onClickAdd () {
		
		livespanel.SetActive (true);
		
	}
	void onClickAddok(){
		livespanel.SetActive (false);
	}
	void onClickOk () {
		aboutPanel.transform.localPosition = new Vector2 (1500, 0);
		mainPanel.transform.localPosition = new Vector2 (0, 0);
	
	}
	void onClickWAtchVideo () {
		// The reward itself is granted in HandleShowResult, the callback set on options in Start.
		Advertisement.Show(zoneId, options);
		
		
	}
	void onClickFacebook () {
		
		Application.OpenURL("fb://profile/100000000");

		
	}
	void onClickTwitter () {
		Application.OpenURL("twitter:///user?screen_name=ixberel_garrivan");
	}

	void onClickLeaderboard () {
		// If sign-in is needed and fails, no leaderboard opens and nothing is logged.
		if (!Social.localUser.authenticated) {
			Social.localUser.Authenticate ((bool success) =>
				{
					if (success) {
						Social.ShowLeaderboardUI();
					}
				});
		}
		else Social.ShowLeaderboardUI ();
	}

	void onClickLevel1 () {

		// The overlay is activated before the asynchronous load starts, so it covers the wait. The
		// returned load operation is not kept.
		loading.SetActive (true);
		Application.LoadLevelAsync ("Level1");
	}

	void onClickLevel2 () {

		loading.SetActive (true);
		Application.LoadLevelAsync ("Level2");
		
	}

	void onClickLevel3 () {

		loading.SetActive (true);
		Application.LoadLevelAsync ("Level3");

		
	}

	void onClickLevel4 () {

		loading.SetActive (true);
		Application.LoadLevelAsync ("Level4");
		
	}

	void onClickLevel5 () {

		loading.SetActive (true);
		Application.LoadLevelAsync ("Level5");
		
	}
	
	void onClickLevel6 () {

		loading.SetActive (true);
		Application.LoadLevelAsync ("Level6");
		
	}
	void onClickLevel7 () {

		loading.SetActive (true);
		Application.LoadLevelAsync ("Level7");
		
	}
	
	void onClickLevel8 () {

		loading.SetActive (true);
		Application.LoadLevelAsync ("Level8");
		

	}

	/// <summary>
	/// Only a finished video adds lives: 5 are added to the stored TotalLives, so -1 becomes 4 and
	/// the next Update re-enables the buttons. Skipped and failed views only log.
	/// </summary>
	void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			PlayerPrefs.SetInt ("TotalLives",PlayerPrefs.GetInt ("TotalLives") + 5);
			Debug.Log("Video completed. User rewarded " + 5 + " Lives.");
			break;
		case ShowResult.Skipped:
			Debug.LogWarning("Video was skipped.");
			break;
		case ShowResult.Failed:
			Debug.LogError("Video failed to show.");
			break;
		}
	}
}
