using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

/// <summary>
/// Plays a session of the example, a process of its own with its own empty PlayerPrefs file, since
/// the scripts keep static state.
/// </summary>
static class Game
{
	public const string AdsId = "1000001";
	public static readonly string[] ToLevel1 = { "onClickPlay", "onClickLevel1", "wait 0.125", "onEndTutorial" };

	public static string Play(params string[] actions) => Run(Path.GetTempFileName(), AdsId, actions);

	public static string Run(string prefs, string adsId, params string[] actions)
	{
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		start.Environment["PLAYERPREFS_FILE"] = prefs;
		start.Environment["UNITY_ADS_GAME_ID"] = adsId;
		using var session = Process.Start(start);
		session.StandardInput.Write(string.Join("\n", actions) + "\n");
		session.StandardInput.Close();
		var output = session.StandardOutput.ReadToEnd();
		session.WaitForExit();
		return output;
	}

	/// <summary>What the last "show" printed.</summary>
	public static string Last(string output) => output.Substring(output.LastIndexOf("\nscene ") + 7);

	public static bool Shown(string show, string name) =>
		Regex.IsMatch(show, "^  object " + Regex.Escape(name) + "( |$)", RegexOptions.Multiline);
}
