/*
 * Level5 race behaviour is checked by clearing Levels 1 to 4 through ToRace, then scripting the
 * race against the spawned AI cars. The tests assert on placement, saved progress, achievements
 * and leaderboard posts.
 */
using System.Linq;
using Xunit;
using static Game;

public class RaceTests
{
	/// <summary>
	/// Each of the four Level_Finish touches is followed by a one-second wait and onClickNext, and
	/// the first test confirms this ends in Level5.
	/// </summary>
	static readonly string[] ToRace = [.. ToLevel1, "touch Level_Finish", "wait 1", "onClickNext", "touch Level_Finish", "wait 1",
		"onClickNext", "touch Level_Finish", "wait 1", "onClickNext", "touch Level_Finish", "wait 1", "onClickNext"];

	[Fact]
	public void FiveAICarsAreSpawnedAndTheTemplatesRemoved()
	{
		var show = Last(Play([.. ToRace, "show"]));
		Assert.StartsWith("Level5", show);
		// Five "(Clone)" AI cars must be listed, while none of the AICar1 to AICar5 names remain
		// shown.
		Assert.Equal(5, show.Split("\n").Count(line => line.StartsWith("  object AICar") && line.EndsWith("(Clone)")));
		Assert.All(Enumerable.Range(1, 5), i => Assert.False(Shown(show, "AICar" + i)));
	}

	[Fact]
	public void WinningTheRaceSavesItAndOpensLevel6()
	{
		var output = Play(["onClickSignIn", .. ToRace, "wait 10", "touch Star1", "touch Star2", "touch Star3", "touch FinishLine", "show", "prefs",
			"onClickNext", "onClickNext", "onClickLevelSelect", "onClickLeaderboard"]);
		var show = Last(output);
		Assert.Contains("label noteTime: 00:10", show);
		Assert.Contains("label finalTime: 00:10", show);
		Assert.Contains("label finalPostion: 1st", show);
		Assert.Contains("label totalstars: 3/3", show);
		Assert.True(Shown(show, "nextButton") && Shown(show, "starearned3"));
		// Here the counted line is "starSound" with a capital S, once for each of the three stars.
		Assert.Equal(3, output.Split("Sound plays: starSound").Length - 1);
		foreach (var line in new[] { "6unlocked = 1", "Level5Time = 00:10", "lvl5star3 = 1", "RaceWins = 1", "Unlocked beat the computer achievement",
			"Unlocked champion achievement", "Scene Level6 loaded\nScene Level7 loaded", "LEADERBOARD_ID_PLACEHOLDER 10000" })
			Assert.Contains(line, output);
	}

	[Fact]
	public void ThePlaceCountsTheAICarsAlreadyOverTheLine()
	{
		// Two aifinish steps before the player's finish give 3rd place. That leaves Level6 locked,
		// saves no race win and makes the achievement unlock fail.
		var output = Play([.. ToRace, "aifinish", "aifinish", "touch Character_cheering", "wait 15", "touch FinishLine", "show", "prefs"]);
		var show = Last(output);
		Assert.Contains("label finalPostion: 3rd", show);
		Assert.False(Shown(show, "nextButton") || Shown(show, "Character_cheering"));
		Assert.DoesNotContain("6unlocked", output);
		Assert.DoesNotContain("RaceWins", output);
		Assert.Contains("Failed to unlock achievement", output);
	}
}
