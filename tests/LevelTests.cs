/*
 * Level1 behaviour is checked by scripting a session through Play and asserting on the text it
 * returns. A session is a list of steps: clicks, "wait" seconds, "touch" of a named object, "key"
 * presses, and "show" and "prefs" dumps. Most tests begin with the shared ToLevel1 steps. They
 * read either the last dump through Last or each dump by splitting on "\nscene ".
 */
using System.Linq;
using Xunit;
using static Game;

public class LevelTests
{
	[Fact]
	public void TutorialPausesOnlyTheFirstRunOfLevel1()
	{
		// Index 0 is the text before the first dump, so indexes 1 to 3 are the three shows. While
		// the tutorial is up the clock stays at 00:00 through two seconds. After onEndTutorial it
		// reaches 00:02, and the tutorial does not return on reload.
		var shows = Play("onClickPlay", "onClickLevel1", "wait 2", "show", "onEndTutorial", "wait 2", "show", "onClickReload", "show").Split("\nscene ");
		Assert.True(Shown(shows[1], "tutorial"));
		Assert.Contains("label noteTime: 00:00", shows[1]);
		Assert.False(Shown(shows[2], "tutorial"));
		Assert.Contains("label noteTime: 00:02", shows[2]);
		Assert.False(Shown(shows[3], "tutorial"));
	}

	[Fact]
	public void TimerAndStarPickups()
	{
		var output = Play([.. ToLevel1, "wait 75", "touch Star1", "touch SecretStar2", "show"]);
		var show = Last(output);
		Assert.Contains("label noteTime: 01:15", show);
		Assert.Contains("label totalstars: 2/3", show);
		Assert.False(Shown(show, "SecretStar2"));
		// Splitting on the sound line and subtracting one counts how often it occurs: two star
		// touches give three pieces, hence 2.
		Assert.Equal(2, output.Split("Sound plays: starsound").Length - 1);
	}

	[Fact]
	public void SecretPassageMovesTheCar()
	{
		Assert.True(Shown(Last(Play([.. ToLevel1, "touch Secret_Passage", "show"])), "PlayerCar at (679, -44, -547)"));
	}

	[Fact]
	public void CrashCostsALifeAndTheThirdAndFourthShowAds()
	{
		// Each "Scene Level1 loaded" starts a piece, so indexes 1 to 4 are the four crashed runs.
		// The first crash takes lives from 10 to 9. No ad appears until the third run (AdMob) and
		// the fourth (Unity Ads only).
		var crashes = Play([.. ToLevel1, "touch Terrain", "show", "onClickReload", "touch Terrain", "onClickReload", "touch Terrain",
			"onClickReload", "touch Terrain"]).Split("Scene Level1 loaded");
		foreach (var name in new[] { "gameoverPanel", "explosion", "destructionSmoke" })
			Assert.True(Shown(crashes[1], name));
		Assert.Contains("label totallives: 9", crashes[1]);
		Assert.DoesNotContain("interstitial", crashes[1] + crashes[2]);
		Assert.Contains("AdMob interstitial ADMOB_INTERSTITIAL_AD_UNIT_ID shows", crashes[3]);
		Assert.Contains("Unity Ads video plays to its end", crashes[4]);
		Assert.DoesNotContain("AdMob", crashes[4]);
	}

	[Fact]
	public void GameOverColliderEndsTheRunWithoutALife()
	{
		var show = Last(Play([.. ToLevel1, "touch Collider_GameOver", "show"]));
		Assert.True(Shown(show, "gameoverPanel") && Shown(show, "explosion"));
		Assert.Contains("label totallives: 10", show);
	}

	[Fact]
	public void RunningOutOfFuelCostsALife()
	{
		// The dump at 110 seconds has no out-of-gas text. The one at 121 seconds has it, with the
		// game-over panel and one life fewer.
		var output = Play([.. ToLevel1, "wait 110", "show", "wait 11", "show"]);
		var shows = output.Split("\nscene ");
		Assert.False(Shown(shows[1], "outofgastext"));
		Assert.True(Shown(shows[2], "outofgastext") && Shown(shows[2], "gameoverPanel"));
		Assert.Contains("label totallives: 9", shows[2]);
	}

	[Fact]
	public void FinishSavesTheRunAndShowsIt()
	{
		var output = Play([.. ToLevel1, "touch Star1", "touch Star2", "touch Star3", "wait 75", "touch Level_Finish",
			"show", "wait 4", "show", "prefs"]);
		var shows = output.Split("\nscene ");
		Assert.True(Shown(shows[1], "lvlcomplete") && Shown(shows[1], "PlayerCar"));
		// Right after the finish the final time reads 00:01. Four seconds later it reads the run's
		// full 01:15, the car is no longer shown and all three earned stars are.
		Assert.Contains("label finalTime: 00:01", shows[1]);
		var show = shows[2];
		Assert.Contains("label finalTime: 01:15", show);
		Assert.False(Shown(show, "PlayerCar"));
		Assert.True(new[] { "starearned1", "starearned2", "starearned3", "SourceStar3 at (300, 0, 0)" }.All(name => Shown(show, name)));
		Assert.Contains("Sound plays: star3clap", output);
		Assert.Contains("  2unlocked = 1", output);
		Assert.Contains("  Level1Time = 01:15", output);
		Assert.Contains("  lvl1star3 = 1", output);
	}

	[Fact]
	public void HudReloadNextLevelSelectHomeAndEscape()
	{
		var output = Play([.. ToLevel1, "onClickReload", "show", "key Keypad0", "prefs", "onClickNext", "onClickLevelSelect", "onClickHome",
			"onClickPlay", "onClickLevel1", "wait 0.125", "key Escape", "show"]);
		// A HUD reload alone takes lives from 10 to 9. After key Keypad0 the prefs dump holds no
		// TotalLives entry, and Escape in Level1 leads back to SelectLevel.
		Assert.Contains("label totallives: 9", output.Split("\nscene ")[1]);
		Assert.DoesNotContain("TotalLives =", output);
		Assert.Contains("Scene Level2 loaded\nScene SelectLevel loaded\nScene Menu loaded", output);
		Assert.StartsWith("SelectLevel", Last(output));
	}
}
