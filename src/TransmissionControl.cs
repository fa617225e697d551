/*
 * Handles the in-race pause and result buttons: sound toggling with the menu's Soundon encoding,
 * scene navigation, reloading at the cost of a life, and a rewarded Unity Ads video that adds
 * lives. Update reads the saved lives every frame. At zero or below it disables the rickshaw
 * controller and reload buttons and shows the video panel. A finished video raises the count, so
 * the next frame reverses this.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GoogleMobileAds.Api;
using UnityEngine.UI;

using UnityEngine.Advertisements;

public class TransmissionControl : MonoBehaviour {

	public UIButton soundon, soundoff, reloadbutton1, reloadbutton2;
    public GameObject rewardedvideopanel;

    private ShowOptions options;
	public string levelName;

	public UILabel totallives;
	private int Lives;

    
    public string zoneId;
    public CarControllerV2 rickshaw;

    // Use this for initialization
    void Start () {
        options = new ShowOptions();
        // The callback is attached once here, and onClickWAtchVideo reuses these options, so every
        // shown video reports back to HandleShowResult.
        options.resultCallback = HandleShowResult;
        levelName = Application.loadedLevelName;
        soundoff.gameObject.SetActive(false);
        int soundon = PlayerPrefs.GetInt("Soundon");
        if (soundon == 0)
        {

            AudioListener.volume = 1.0f;
            soundoff.gameObject.SetActive(false);
            this.soundon.gameObject.SetActive(true);


        }
        else
        {
            soundoff.gameObject.SetActive(true);
            this.soundon.gameObject.SetActive(false);
            AudioListener.volume = 0f;

        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // Only a fully watched video pays out; skipped or failed videos just log.
                PlayerPrefs.SetInt("TotalLives", PlayerPrefs.GetInt("TotalLives") + 5);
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

    void onClickHome()
    {
        Application.LoadLevel("Menu");
    }

    void onClickWAtchVideo()
    {
        Advertisement.Show(zoneId, options);
    }
    void onClickLevelSelect()
    {
        Application.LoadLevel("SelectLevel");
    }
    /// <summary>
    /// Maps each level scene name to the next, with Level8 going back to the menu; any other scene
    /// name loads nothing.
    /// </summary>
    void onClickNext()
    {
        if (levelName == "Level1") {
            Application.LoadLevel ("Level2");
        }
        if (levelName == "Level2") {
            Application.LoadLevel ("Level3");
        }
        if (levelName == "Level3") {
            Application.LoadLevel ("Level4");
        }
        if (levelName == "Level4") {
            Application.LoadLevel ("Level5");
        }
        if (levelName == "Level5") {
            Application.LoadLevel ("Level6");
        }
        if (levelName == "Level6") {
            Application.LoadLevel ("Level7");
        }

        if (levelName == "Level7") {
            Application.LoadLevel ("Level8");
        }
        if (levelName == "Level8") {
            Application.LoadLevel ("Menu");
        }

    }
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
    void onClickReload()
    {
		// A life is charged only while GamePlay.isDead is false; the scene reloads by index either
		// way.
		if (GamePlay.isDead == false) {
			PlayerPrefs.SetInt ("TotalLives", PlayerPrefs.GetInt ("TotalLives") - 1);
		}

			Application.LoadLevel(Application.loadedLevel);
    	}
   
	void Update ()
	{
        Lives = PlayerPrefs.GetInt("TotalLives");
        totallives.text = "" + Lives;

        // Reapplied every frame, so the controls come back as soon as lives rise above zero, e.g.
        // 0 becomes 5 after a finished video.
        if (Lives <= 0)
        {
            rickshaw.enabled = false;
            rewardedvideopanel.SetActive(true);
            reloadbutton1.isEnabled = false;
            reloadbutton2.isEnabled = false;

        }
        else
        {
            rickshaw.enabled = true;
            rewardedvideopanel.SetActive(false);
            reloadbutton1.isEnabled = true;
            reloadbutton2.isEnabled = true;
        }
	}


	

}
