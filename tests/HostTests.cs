/*
 * Plays the README's example session through the console front end, then starts the program a
 * second time on the same preferences file to confirm what the first run saved.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class HostTests : GameTest
{
	/// <summary>The commands of the README's example session.</summary>
	static string[] ExampleSession()
	{
		// The README is read from four directories above the output directory. The pattern takes
		// the text code block after the Example session heading, one command per line.
		string readme = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "../../../../README.md"));
		return Regex.Match(readme, "### Example session.*?```text\n(.*?)```", RegexOptions.Singleline).Groups[1].Value.Trim().Split('\n');
	}

	[Fact]
	public void TheExampleSessionPlaysARunAndASecondStartShowsWhatItSaved()
	{
		Program.Start();
		string shown = Captured(() => {
			foreach (string command in ExampleSession()) {
				// The quit line goes to Program.Quit instead of the command parser.
				if (command == "quit") Program.Quit();
				else Do(command);
			}
		});
		Assert.Contains("states: SlotsState", shown);
		Assert.Contains("states: InGameState", shown);
		Assert.Contains("states: GameOverState", shown);
		// RightToLeft finds the last states line printed, and that line must end on the main menu.
		Assert.EndsWith("MainMenuState", Regex.Match(shown, "states: [A-Za-z]+", RegexOptions.RightToLeft).Value);
		float walked = DataController.instance.TotalDistance;
		Assert.True(walked > 5f);

		// Resetting the loop and dropping the cached DataController, while keeping the same
		// preferences file, plays the part of a fresh launch.
		Loop.Reset();
		PlayerPrefs.path = PlayerPrefs.path;
		NewDataController();
		Program.Start();
		Run(8f);
		// One life was spent on the played run, so its regen timer shows less than five minutes
		// left.
		Assert.Equal(9, CharacterLife.instance.currentLifeCount);
		Assert.Matches("^04:[0-5][0-9]$", Label<UILabel>("CenterAnchor/BtnStoryMode/LblRegenTimer").text);
		Assert.Equal(string.Format("{0:0}m", walked), Label<UILabel>("TopRightAnchor/Distance/LblDistance").text);
		Assert.Equal(1, DataController.instance.PlayCount);
	}
}
