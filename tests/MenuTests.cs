/*
 * Menu behaviour is checked through the same Play scripting: panel navigation, saved settings and
 * sound, the rate dialog's visit count, sign-in and leaderboards, links, the music object and
 * Unity Ads start-up. Two tests call Run directly with a prefs file path and an ads id. This lets
 * them keep one file across sessions or pass an empty id.
 */
using System.IO;
using System.Linq;
using Xunit;
using static Game;

public class MenuTests
{
	[Fact]
	public void StatisticsShowSavedTimesAndRaceWins()
	{
		var show = Last(Play([.. ToLevel1, "wait 3", "touch Level_Finish", "wait 1", "onClickHome", "onClickStatistics", "show"]));
		Assert.Contains("label lvl1Time: 00:03", show);
		Assert.Contains("label racesWon: 0", show);
		Assert.True(Shown(show, "statsPanel") && Shown(show, "mainPanel at (1500, 0, 0)"));
	}

	[Fact]
	public void FirstStartGrantsTenLivesOnce()
	{
		// Both runs share one temporary prefs file, so the second session sees what the first
		// saved. It must still show 10 lives, not a second grant on top.
		var prefs = Path.GetTempFileName();
		Run(prefs, AdsId, "show");
		Assert.Contains("label totallives: 10", Last(Run(prefs, AdsId, "onClickPlay", "onClickHome", "show")));
	}

	[Fact]
	public void RateDialogOnFourthVisitUntilRated()
	{
		// The start counts as the first menu visit. Two Play/Home round trips reach the third
		// visit with no dialog, and a third trip reaches the fourth visit with it. After
		// onclickratedialog, four more trips still show none.
		var output = Play("onClickPlay", "onClickHome", "onClickPlay", "onClickHome", "show", "onClickPlay", "onClickHome", "show",
			"onclickratedialog", "onClickPlay", "onClickHome", "onClickPlay", "onClickHome", "onClickPlay", "onClickHome",
			"onClickPlay", "onClickHome", "show", "prefs");
		var shows = output.Split("\nscene ");
		Assert.False(Shown(shows[1], "ratedialog"));
		Assert.True(Shown(shows[2], "ratedialog"));
		Assert.False(Shown(shows[3], "ratedialog"));
		Assert.Contains("OpenURL market://", output);
		Assert.Contains("isRated = 1", output);
	}

	[Fact]
	public void RateLaterRestartsTheCount()
	{
		// After onclickratelater, three round trips give no dialog and a fourth brings it back, so
		// the count starts over from the dismissal.
		var output = Play("onClickPlay", "onClickHome", "onClickPlay", "onClickHome", "onClickPlay", "onClickHome",
			"onclickratelater", "onClickPlay", "onClickHome", "onClickPlay", "onClickHome", "onClickPlay", "onClickHome", "show",
			"onClickPlay", "onClickHome", "show");
		var shows = output.Split("\nscene ");
		Assert.False(Shown(shows[1], "ratedialog"));
		Assert.True(Shown(shows[2], "ratedialog"));
	}

	[Fact]
	public void SoundSwitchIsKeptAndShownInMenuAndHud()
	{
		var output = Play(["onClickSoundOn", "show", .. ToLevel1, "show", "onClickSoundOff", "show", "prefs"]);
		var shows = output.Split("\nscene ");
		// After onClickSoundOn the menu reports volume 0 with the soundoff icon, and Level1 keeps
		// that state. The HUD's onClickSoundOff then sets volume 1 and saves Soundon = 0.
		Assert.StartsWith("Menu, volume 0", shows[1]);
		Assert.True(Shown(shows[1], "soundoff") && !Shown(shows[1], "soundon"));
		Assert.StartsWith("Level1, volume 0", shows[2]);
		Assert.True(Shown(shows[2], "soundoff"));
		Assert.StartsWith("Level1, volume 1", shows[3]);
		Assert.True(Shown(shows[3], "soundon"));
		Assert.Contains("Soundon = 0", output);
	}

	[Fact]
	public void SettingsAreSavedAndReverseCameraPicksTheRaceCamera()
	{
		var output = Play(["onClickSettings", "onClickButtonOffAccel", "onClickButtonOnReverseCam", "OnChangeSteerAngle 270",
			"OnChangeGraphics High", "show", "OnChangeGraphics Low", "show", "prefs", .. ToLevel1, "show"]);
		var shows = output.Split("\nscene ");
		Assert.Contains("quality 0 0 2 70 0", shows[1]);
		Assert.True(Shown(shows[1], "buttonOnAccel") && Shown(shows[1], "buttonOffCam"));
		Assert.Contains("quality 1 2 0 0 0", shows[2]);
		Assert.Contains("Accel = 1", output);
		Assert.Contains("ReverseCam = 1", output);
		// The steer angle is saved as three flags with only the chosen one, 270 here, set to 1.
		Assert.Contains("Steer180 = 0\n  Steer270 = 1\n  Steer360 = 0", output);
		// With reverse camera switched on in settings, Level1 shows noreverseCam and not
		// reverseCam.
		Assert.True(Shown(shows[3], "noreverseCam") && !Shown(shows[3], "reverseCam"));
	}

	[Fact]
	public void MenuNavigation()
	{
		var output = Play("onClickSettings", "show", "onClickBack", "onClickHelp", "show", "onClickBack", "show",
			"onClickYes", "show", "onClickClose", "show");
		var shows = output.Split("\nscene ");
		Assert.True(Shown(shows[1], "settingsPanel") && !Shown(shows[1], "logo"));
		Assert.True(Shown(shows[2], "helpPanel"));
		Assert.True(Shown(shows[3], "mainPanel") && Shown(shows[3], "logo") && !Shown(shows[3], "helpPanel"));
		Assert.True(Shown(shows[4], "helpPanel") && Shown(shows[4], "mainPanel at (1500, 0, 0)"));
		// Five pieces mean four dumps: the show after onClickClose produces none, next to the quit
		// message.
		Assert.Equal(5, shows.Length);
		Assert.Contains("the game quits", output);
		Assert.Contains("Scene Lobby loaded", Play("onClickMultiplayer"));
		Assert.Contains("Scene SelectLevel loaded", Play("onClickPlay"));
		Assert.Contains("Scene Tutorial loaded", Play("onClickGameplay"));
	}

	[Fact]
	public void SignInOutAndLeaderboards()
	{
		var output = Play(["onClickSignIn", "show", .. ToLevel1, "wait 2", "touch Level_Finish", "wait 1", "onClickHome",
			"onClickLeaderboard", "onClickSignOut", "show"]);
		var shows = output.Split("\nscene ");
		Assert.True(Shown(shows[1], "signoutButton") && !Shown(shows[1], "signinButton"));
		Assert.Contains("Time posted to leaderboard", output);
		// A 2-second Level1 run is posted as 2000.
		Assert.Contains("Leaderboards: LEADERBOARD_ID_LEVEL1 2000", output);
		Assert.True(Shown(shows[2], "signinButton") && !Shown(shows[2], "signoutButton"));
		Assert.Contains("Leaderboards: ", Play("onClickPlay", "onClickLeaderboard"));
	}

	[Fact]
	public void LinksOpenTheirAddresses()
	{
		var output = Play("onClickRate", "onClickFacebook", "onClickShareFB", "onClickPlay", "onClickTwitter");
		Assert.Contains("OpenURL market://", output);
		Assert.Contains("OpenURL fb://", output);
		Assert.Contains("OpenURL twitter://", output);
		Assert.Contains("starts activity android.content.Intent setAction(android.content.Intent.ACTION_SEND) setType(text/plain)", output);
	}

	[Fact]
	public void OneMusicObjectAcrossScenesUntilALevelStarts()
	{
		var shows = Play(["onClickPlay", "show", .. ToLevel1.Skip(1), "show", "key Escape", "onClickHome", "show"]).Split("\nscene ");
		// Splitting on "object MusicManager" and skipping the first piece leaves one piece per
		// occurrence, so Single proves there is exactly one.
		Assert.Single(shows[1].Split("object MusicManager").Skip(1));
		Assert.Contains("  object MusicManager\n  object LevelSelect", shows[1]);
		Assert.False(Shown(shows[2], "MusicManager"));
		Assert.True(Shown(shows[3], "MusicManager"));
	}

	[Fact]
	public void UnityAdsStartWithTheGameId()
	{
		Assert.Contains("Unity Ads is already initialized.", Play("onClickPlay", "onClickHome"));
		// A fresh prefs file with an empty ads id yields the initialization error.
		Assert.Contains("Error: Failed to initialize Unity Ads. Game ID is null or empty.", Run(Path.GetTempFileName(), ""));
	}

	[Fact]
	public void HoldingDWipesProgress()
	{
		var output = Play("onClickPlay", "onClickWAtchVideo", "key D", "prefs", "onClickHome", "show");
		// Only text after "rewarded" is checked. Following key D, that prefs dump has no
		// TotalLives, and the menu then shows 10 lives again.
		Assert.DoesNotContain("TotalLives", output.Substring(output.IndexOf("rewarded")));
		Assert.Contains("label totallives: 10", Last(output));
	}
}
