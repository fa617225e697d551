using System.IO;
using Xunit;
using static Game;

public class LevelSelectTests
{
	[Fact]
	public void OnlyTheExactStarKeyIsSavedAndLightsTheLowerStars()
	{
		var output = Play([.. ToLevel1, "touch Star1", "touch SecretStar2", "touch Level_Finish", "wait 1", "prefs", "onClickLevelSelect", "show"]);
		Assert.Contains("lvl1star2 = 1", output);
		Assert.DoesNotContain("lvl1star1 =", output);
		var show = Last(output);
		Assert.True(Shown(show, "lvl1star1") && Shown(show, "lvl1star2") && !Shown(show, "lvl1star3"));
	}

	[Fact]
	public void LevelButtonsFollowTheUnlocksAndShowTheLoadingOverlay()
	{
		var output = Play([.. ToLevel1, "touch Level_Finish", "wait 1", "onClickLevelSelect", "show", "onClickLevel2", "show", "wait 0.125", "show"]);
		Assert.Contains("the button of onClickLevel2 is disabled", Play("onClickPlay", "onClickLevel2", "show"));
		var shows = output.Split("\nscene ");
		Assert.DoesNotContain("disabled lvl2", shows[1]);
		Assert.Contains("disabled lvl3", shows[1]);
		Assert.True(Shown(shows[2], "loading"));
		Assert.StartsWith("Level2", shows[3]);
	}

	[Fact]
	public void ZeroLivesLockEveryLevelAndTheHud()
	{
		var crashes = new string[20];
		for (int i = 0; i < 20; i += 2)
		{
			crashes[i] = "touch Terrain";
			crashes[i + 1] = "onClickReload";
		}
		var output = Play([.. ToLevel1, .. crashes, "show", "key Escape", "onClickLevel1", "show"]);
		var shows = output.Split("\nscene ");
		Assert.Contains("label totallives: 0", shows[1]);
		Assert.Contains("disabled reloadbutton1", shows[1]);
		Assert.Contains("PlayerCar (off: CarControllerV2", shows[1]);
		Assert.True(Shown(shows[1], "rewardedvideopanel"));
		Assert.Contains("the button of onClickLevel1 is disabled", output);
		Assert.Contains("disabled lvl1", shows[2]);
		Assert.Equal(2, output.Split("AdMob interstitial ADMOB").Length - 1);
	}

	[Fact]
	public void AboutAndAddLivesPanelsAndHome()
	{
		var shows = Play("onClickPlay", "onClickInfo", "show", "onClickOk", "onClickAdd", "show", "onClickAddok", "show", "onClickHome", "show").Split("\nscene ");
		Assert.True(Shown(shows[1], "aboutPanel") && Shown(shows[1], "mainPanel at (1500, 0, 0)"));
		Assert.True(Shown(shows[2], "aboutPanel at (1500, 0, 0)") && Shown(shows[2], "mainPanel") && Shown(shows[2], "livespanel"));
		Assert.False(Shown(shows[3], "livespanel"));
		Assert.StartsWith("Menu", shows[4]);
	}

	[Fact]
	public void RewardedVideoGivesFiveLivesOnlyWhenItFinishes()
	{
		Assert.Contains("label totallives: 15", Last(Play("onClickPlay", "onClickWAtchVideo", "show")));
		Assert.Contains("label totallives: 15", Last(Play([.. ToLevel1, "onClickWAtchVideo", "show"])));
		var failed = Run(Path.GetTempFileName(), "", "onClickPlay", "onClickWAtchVideo", "show");
		Assert.Contains("Error: Video failed to show.", failed);
		Assert.Contains("label totallives: 10", Last(failed));
	}
}
