/*
 * Tests for the platform helpers, run on the GameTest base. They cover accelerometer calibration,
 * achievement loading and score reporting through Social, and the native bridge calls made by
 * Facebook and MoreApps. The bridge calls are checked through the lines they write to a log file.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class PlatformTests : GameTest
{
	[Fact]
	public void CalibrationTurnsTheCurrentReadingIntoStraightAhead()
	{
		// The reading is normalized to unit length, and after calibration that same reading must
		// map to (0, 0, -1) within 1e-4.
		Vector3 reading = new Vector3(0.3f, -0.5f, -0.8f).normalized;
		Input.SetAcceleration(reading);
		AccelerometerCalibration.CalibrateAccelerometer();
		Vector3 fixedReading = AccelerometerCalibration.FixAcceleration(reading);
		Assert.True((fixedReading - new Vector3(0, 0, -1)).magnitude < 1e-4f, fixedReading.ToString());
	}

	[Fact]
	public void GameCenterReportsTheAchievementAndTheBestDistance()
	{
		GameCenter.LoadSocial();
		IAchievement[] loaded = null;
		Social.LoadAchievements(a => loaded = a);
		Assert.Equal("Achievement01", Assert.Single(loaded).id);
		Assert.True(loaded[0].completed);

		DataController.instance.setBestDistance(123.9f);
		string shown = Captured(() => { GameCenter.ReportScore(); GameCenter.ShowLeaderBoard(); });
		Assert.Contains("score submission successful", shown);
		// The leaderboard line shows 123 for a stored 123.9, so the fraction is dropped.
		Assert.Contains("Leaderboard longest_walk_id: 123", shown);
	}

	[Fact]
	public void ScoresAreRefusedBeforeSignIn()
	{
		// LoadSocial is not called here, so the score goes out without sign-in and is reported as
		// failed.
		string shown = Captured(GameCenter.ReportScore);
		Assert.Contains("score submission failed", shown);
	}

	[Fact]
	public void FacebookAndMoreAppsReachTheNativeBridge()
	{
		string log = Path.GetFullPath("native-bridge.log");
		// Deleting the log first leaves only this test's lines. Each line is tab-separated: the
		// bridge method, then its arguments.
		File.Delete(log);
		Facebook.Post("I walked 120m", "/tmp/shot.png");
		MoreApps.OpenWindow();
		// The first OpenWindow, on the default platform, adds no line. Only after the switch to
		// IPhonePlayer does it append the second line.
		Assert.Equal(new[] { "_fbPost\tI walked 120m\t/tmp/shot.png" }, File.ReadAllLines(log));
		Application.platform = RuntimePlatform.IPhonePlayer;
		MoreApps.OpenWindow();
		Assert.Equal("_moreAppsOpenLink\thttp://appinfo.moreapps.example/en\t", File.ReadAllLines(log)[1]);
	}
}
