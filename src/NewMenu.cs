/*
 * Drives the main menu scene. It fills the statistics labels from saved preferences and restores
 * the sound, accelerometer and reverse-camera toggles. It counts menu visits toward a rating
 * prompt and handles buttons for navigation, store links, sharing and Google Play Games sign-in.
 * Side panels switch by sliding between x=0 and an off-screen x=1500; only the help panel is
 * toggled active. Each toggle handler shows the other button of its pair and writes the choice to
 * PlayerPrefs, which the race scenes read back.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;


public class NewMenu : MonoBehaviour
{

	public UIButton buttonOk, buttonLater;
	public GameObject ratedialog;
	/// <summary>
	/// Static, so the count survives scene loads within one run of the app but starts at zero on
	/// each launch; Start raises it only while the game is unrated.
	/// </summary>
	public static int showratedialog;

	public GameObject signinButton, signoutButton;

	public UIButton soundon, soundoff;
	public GameObject mainPanel, settingsPanel, statsPanel, helpPanel;
	public UIButton buttonOffAccel, buttonOnAccel;
	public UIButton buttonOffCam, buttonOnCam;

	public UILabel racesWon, lvl1Time, lvl2Time, lvl3Time, lvl4Time, lvl5Time, lvl6Time, lvl7Time, lvl8Time;


	private BannerView bannerView;

	public GameObject logo;
	private int isRated;

	public UILabel totallives;
	private int Lives;


	void Awake()
	{
		// GetInt returns 0 for a missing key, so a player with no stored wins sees 0.
		racesWon.text = "" + PlayerPrefs.GetInt("RaceWins");
		lvl1Time.text = PlayerPrefs.GetString("Level1Time");
		lvl2Time.text = PlayerPrefs.GetString("Level2Time");
		lvl3Time.text = PlayerPrefs.GetString("Level3Time");
		lvl4Time.text = PlayerPrefs.GetString("Level4Time");
		lvl5Time.text = PlayerPrefs.GetString("Level5Time");
		lvl6Time.text = PlayerPrefs.GetString("Level6Time");
		lvl7Time.text = PlayerPrefs.GetString("Level7Time");
		lvl8Time.text = PlayerPrefs.GetString("Level8Time");
    }
	void Start()
	{
		
		isRated = PlayerPrefs.GetInt ("isRated");
		// The prompt appears only when the counter equals exactly 4, i.e. on the fourth menu load
		// of a run while unrated; loads one to three only raise it to 3.
		if (isRated == 0) {
			showratedialog++;
			if (showratedialog == 4 ) {
				ratedialog.SetActive (true);
			}
		}
		// One-time grant: a missing firstlives key reads as 0, so the first launch adds 10 lives
		// and sets the flag; clearing PlayerPrefs repeats the grant.
		int firstlives = PlayerPrefs.GetInt ("firstlives");
		if (firstlives == 0) {
			PlayerPrefs.SetInt ("TotalLives", PlayerPrefs.GetInt ("TotalLives") + 10);
			PlayerPrefs.SetInt ("firstlives", 1);
		}

		// Both side panels start parked off-screen at x=1500; the settings, statistics and back
		// handlers move them between there and the centre.
		settingsPanel.gameObject.transform.localPosition = new Vector2 (1500, 0);
        statsPanel.gameObject.transform.localPosition = new Vector2(1500, 0);
        soundoff.gameObject.SetActive(false);
		int soundon = PlayerPrefs.GetInt ("Soundon");
		// A stored Soundon of 0, also the default for a missing key, means audible; 1 means muted,
		// the same encoding onClickSoundOn and onClickSoundOff write.
		if (soundon == 0) {
			
			AudioListener.volume = 1.0f;
			soundoff.gameObject.SetActive (false);
			this.soundon.gameObject.SetActive (true);


		} 
		else 
		{
			soundoff.gameObject.SetActive (true);
			this.soundon.gameObject.SetActive (false);
			AudioListener.volume = 0f;
		}
		int turnAccel = PlayerPrefs.GetInt ("Accel");
		// Only a stored 1 shows the accelerometer as on; any other value, including a missing key,
		// shows it off.
		if (turnAccel == 1) {
			buttonOnAccel.gameObject.SetActive (true);
			buttonOffAccel.gameObject.SetActive (false);
		} else {
			buttonOnAccel.gameObject.SetActive (false);
			buttonOffAccel.gameObject.SetActive (true);
		}
		int reverseCam = PlayerPrefs.GetInt ("ReverseCam");
		// ReverseCam 0, the default, shows the on button; Racelevel.Awake reads the same key to
		// choose its camera objects.
		if (reverseCam == 0) {
			buttonOnCam.gameObject.SetActive (true);
			buttonOffCam.gameObject.SetActive (false);
		} else {
			buttonOnCam.gameObject.SetActive (false);
			buttonOffCam.gameObject.SetActive (true);
		}

		// Social.* goes through Google Play Games from here on.
		PlayGamesPlatform.Activate ();
		// The sign-in buttons are set here, on a successful sign-in and in onClickSignOut.
		if (Social.localUser.authenticated) {
			signinButton.SetActive (false);
			signoutButton.SetActive (true);
		} else { 
			signinButton.SetActive (true);
			signoutButton.SetActive (false);
		}

	}
	void onClickButtonOffAccel() {
		buttonOffAccel.gameObject.SetActive (false);
		buttonOnAccel.gameObject.SetActive (true);
		PlayerPrefs.SetInt ("Accel", 1);
	}
	void onClickButtonOnAccel() {
		buttonOnAccel.gameObject.SetActive (false);
		buttonOffAccel.gameObject.SetActive (true);
		PlayerPrefs.SetInt ("Accel", 0);

	}
	void onClickButtonOffReverseCam() {
		buttonOnCam.gameObject.SetActive (true);
		buttonOffCam.gameObject.SetActive (false);
		PlayerPrefs.SetInt ("ReverseCam", 0);
	}
	void onClickButtonOnReverseCam() {
		buttonOnCam.gameObject.SetActive (false);
		buttonOffCam.gameObject.SetActive (true);
		PlayerPrefs.SetInt ("ReverseCam", 1);
	}

	/// <summary>
	/// Only the exact strings Low, Medium and High change anything; other values leave the quality
	/// settings as they are. Low also sets masterTextureLimit 1, which renders textures at half
	/// resolution, and maximumLODLevel 2. Only High enables shadows, with 2 cascades out to 70
	/// units.
	/// </summary>
	void OnChangeGraphics (string graphicString) {
		if (graphicString == "Low") {
			QualitySettings.masterTextureLimit = 1;
			QualitySettings.maximumLODLevel = 2;
			QualitySettings.shadowCascades = 0;
			QualitySettings.shadowDistance = 0;
			QualitySettings.antiAliasing = 0;

		}
		if(graphicString == "Medium") {
			QualitySettings.antiAliasing = 0;
			QualitySettings.shadowCascades = 0;
			QualitySettings.shadowDistance =0;
			QualitySettings.masterTextureLimit = 0;
			QualitySettings.maximumLODLevel = 0;
		}
		if (graphicString == "High") {
			QualitySettings.masterTextureLimit = 0;
			QualitySettings.antiAliasing = 0;
			QualitySettings.shadowCascades = 2;
			QualitySettings.shadowDistance = 70;
			QualitySettings.maximumLODLevel = 0;
		}
	}
		

	/// <summary>
	/// Keeps the three Steer flags mutually exclusive: a recognised angle sets its own key to 1 and
	/// the other two to 0, while any other string writes nothing.
	/// </summary>
	void OnChangeSteerAngle (string angleString) 
	{
		if (angleString == "180")
		{
			PlayerPrefs.SetInt ("Steer180", 1);
			PlayerPrefs.SetInt ("Steer270", 0);
			PlayerPrefs.SetInt ("Steer360", 0);
		}
		if (angleString == "270")
		{
			PlayerPrefs.SetInt ("Steer180", 0);
			PlayerPrefs.SetInt ("Steer270", 1);
			PlayerPrefs.SetInt ("Steer360", 0);
		}
		if (angleString == "360")
		{
			PlayerPrefs.SetInt ("Steer180", 0);
			PlayerPrefs.SetInt ("Steer270", 0);
			PlayerPrefs.SetInt ("Steer360", 1);
        }

    }

    /// <summary>
    /// Clicking the visible on button mutes: it stores 1 and shows the off button, the encoding
    /// Start reads back.
    /// </summary>
    void onClickSoundOn()
    {
        PlayerPrefs.SetInt("Soundon", 1);
        AudioListener.volume = 0f;
        soundon.gameObject.SetActive(false);
        soundoff.gameObject.SetActive(true);
    }
    void onClickSoundOff()
    {
        PlayerPrefs.SetInt("Soundon", 0);
        soundon.gameObject.SetActive(true);
        soundoff.gameObject.SetActive(false);
        AudioListener.volume = 1f;
    }

    void onClickPlay()
	{
		Application.LoadLevel ("SelectLevel");
	}
	void onClickClose()
	{
		Application.Quit ();
	}
	/// <summary>
	/// The logo is hidden here and restored only in onClickBack.
	/// </summary>
	void onClickSettings()
	{
		logo.SetActive (false);
		settingsPanel.gameObject.transform.localPosition = new Vector2 (0,0);
        mainPanel.gameObject.transform.localPosition = new Vector2(1500, 0);
    }

	void onClickMultiplayer()
	{
		Application.LoadLevel ("Lobby");
	}

	void onClickStatistics()
	{
		logo.SetActive (false);
        mainPanel.gameObject.transform.localPosition = new Vector2(1500, 0);
        statsPanel.gameObject.transform.localPosition = new Vector2(0, 0);

    }
		

    /// <summary>
    /// Returns from any side panel by resetting all three at once, so it needs no record of which
    /// one was open.
    /// </summary>
    void onClickBack()
	{
		logo.SetActive (true);
		helpPanel.SetActive (false);
		settingsPanel.gameObject.transform.localPosition = new Vector2 (1500, 0);
        mainPanel.gameObject.transform.localPosition = new Vector2(0, 0);
        statsPanel.gameObject.transform.localPosition = new Vector2(1500, 0);
    }
		

	void onClickRate() 
	{
		Application.OpenURL("market://details?id=com.dravavex.rickshawrun2");
	}
		

	void onClickFacebook() 
	{
		Application.OpenURL ("fb://page/000000000000000");
	}
		

	/// <summary>
	/// Builds an Android ACTION_SEND intent with a plain-text subject and body and starts it from
	/// Unity's current activity. It goes through the Android Java bridge, so it has effect only in
	/// Android builds.
	/// </summary>
	void onClickShareFB() 
	{
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Play Rickshaw Run 2");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Can you beat me in Rickshaw Run 2? https://play.google.com/store/apps/details?id=com.dravavex.rickshawrun2");
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intentObject);

	}
		

	/// <summary>
	/// Setting isRated to 1 stops Start from counting visits, so the prompt does not return unless
	/// PlayerPrefs is cleared.
	/// </summary>
	public void onclickratedialog() 
	{
			ratedialog.SetActive (false);
			PlayerPrefs.SetInt ("isRated", 1);
			Application.OpenURL("market://details?id=com.dravavex.rickshawrun2");
			
		}
	/// <summary>
	/// Resetting the static counter brings the prompt back after four more menu loads in the same
	/// run.
	/// </summary>
	public void onclickratelater() 
	{
		ratedialog.SetActive (false);
		showratedialog = 0;

	}

	void onClickYes() 
	{
		mainPanel.gameObject.transform.localPosition = new Vector2 (1500, 0);
		helpPanel.SetActive (true);
	}



	void onClickGameplay() {

		Application.LoadLevel ("Tutorial");
	}
	void onClickHelp () 
	{
		mainPanel.gameObject.transform.localPosition = new Vector2 (1500, 0);
		helpPanel.SetActive (true);
	}


	/// <summary>
	/// The buttons change only on success; a failed attempt leaves the sign-in button showing.
	/// </summary>
	void onClickSignIn () {
		Social.localUser.Authenticate ((bool success) =>
		{	
			if (success) {
				Debug.Log ("Signed in successfully");
				signinButton.SetActive (false);
				signoutButton.SetActive (true);
			} 
			else {
				Debug.Log ("Failed to sign in");
			}
		});

	}

	/// <summary>
	/// Signs in first when needed and opens the leaderboard only from the success callback; on
	/// failure nothing is shown.
	/// </summary>
	void onClickLeaderboard () {
		if (!Social.localUser.authenticated) {
			Social.localUser.Authenticate ((bool success) =>
				{	
					if (success) {
						Social.ShowLeaderboardUI();
						Debug.Log ("Signed in successfully");
					} 
					else {
						Debug.Log ("Failed to sign in");
					}
				});
		}
		else Social.ShowLeaderboardUI ();
	}

	void onClickSignOut () {
		PlayGamesPlatform.Instance.SignOut ();
		signinButton.SetActive (true);
		signoutButton.SetActive (false);
	}
	void Update()
	{
        // Reading TotalLives every frame shows rewards or deductions written by other scripts
        // without any refresh call.
        Lives = PlayerPrefs.GetInt("TotalLives");
        totallives.text = "" + Lives;

		// While D is held, every saved preference is deleted each frame; firstlives then reads 0
		// again, so the next Start grants 10 lives.
		if (Input.GetKey(KeyCode.D))
		{
			PlayerPrefs.DeleteAll();
		}
	}
	
}
