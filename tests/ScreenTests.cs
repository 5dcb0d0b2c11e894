/*
 * Tests of the scene flows driven by the game state machine: splash to menu, the slots screen,
 * game over, and social shown over the menu. A typical test seeds PlayerPrefs and rebuilds the
 * data with NewDataController. It then registers the scenes, changes state and advances time with
 * Run or Loop.Frame. Checks are made on UI objects found by path and on the loaded level index. On
 * the slots screen, spinning sets each reel's symbol and multiplier, and their weighted sum
 * becomes the drunkenness that is stored and shown.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
	/// <summary>
	/// Path prefix for the slots screen, joined to child names in Find and Label.
	/// </summary>
	const string SLOTS = "CenterAnchor/SlotsHolder/";

	[Fact]
	public void SplashBlinksTheLogoThenLoadsTheMenu()
	{
		Scenes.Register();
		Application.LoadLevel(0);
		UI2DSprite logo = Object.FindObjectOfType(typeof(UI2DSprite)) as UI2DSprite;
		HashSet<float> alphas = new HashSet<float>();
		// Steps 354 frames (60 × 5.9) one at a time, recording the logo alpha each frame. Only 0
		// and 1 appear, so the blink switches without fading.
		for (int i = 0; i < 60 * 5.9f; i++) {
			Loop.Frame();
			alphas.Add(logo.color.a);
		}
		Assert.Equal(new HashSet<float> { 0f, 1f }, alphas);
		Assert.Equal(0, Application.loadedLevel);
		Run(0.3f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(State<MainMenuState>());
	}

	/// <summary>
	/// Registers the scenes, enters the slots state and runs 0.6 s, so the screen is ready before
	/// any click.
	/// </summary>
	static void StartSlots()
	{
		Scenes.Register();
		Game.instance.ChangeState(GameStateType.SLOTS);
		Run(0.6f);
	}

	/// <summary>
	/// Labels LblX1 to LblX3 are numbered from 1, while the Slot and Multiplier prefs keys are
	/// numbered from 0, hence reel + 1 below.
	/// </summary>
	static string Multiplier(int reel) { return Label<UILabel>(SLOTS + "Slots/Multiplier/LblX" + reel).text; }

	[Fact]
	public void SpinStopsTheReelsSavesTheDrunknessAndLoadsTheTutorial()
	{
		PlayerPrefs.SetInt("Slot0", 2);
		PlayerPrefs.SetFloat("Multiplier0", 5f);
		// Meters is 200 here; under 120 the multipliers stay at x1.
		PlayerPrefs.SetFloat("Meters", 200f);
		NewDataController();
		StartSlots();
		Assert.Equal(-558f, Find(SLOTS + "Slots/ItemPanel/Items1").transform.localPosition.y);
		// Reel 1 shows its saved x5; reels 2 and 3 show x3 and x5 with no saved multiplier.
		Assert.Equal(new[] { "x5", "x3", "x5" }, new[] { Multiplier(1), Multiplier(2), Multiplier(3) });

		Do("click BtnSpin");
		Assert.False(Label<UIButton>(SLOTS + "BtnSpin").isEnabled);
		Run(3.7f);
		float drunk = 0f;
		for (int reel = 0; reel < 3; reel++) {
			int symbol = PlayerPrefs.GetInt("Slot" + reel);
			float multiplier = PlayerPrefs.GetFloat("Multiplier" + reel);
			Assert.Contains(multiplier, new[] { 1f, 3f, 5f });
			Assert.Equal("x" + multiplier, Multiplier(reel + 1));
			// Each reel adds its symbol's table value times its multiplier, divided by 6. For
			// example, symbol 2 at x5 adds 30 × 5 / 6 = 25.
			drunk += new[] { 6f, 15f, 30f, 32f, 20f, 43f }[symbol] * multiplier / 6f;
		}
		Assert.Equal(drunk, GameManager.instance.drunkPercentage, 3);
		Assert.Equal(drunk, PlayerPrefs.GetFloat("DrunkPercentage"), 3);
		// The label rounds to a whole number through the "0" format.
		Assert.Equal(drunk.ToString("0") + "% DRUNKNESS", Label<UILabel>(SLOTS + "LblDrunkiness").text);
		Run(1f);
		// After 1 s more the tutorial level 3 loads; with a play count of 10 it is level 2
		// instead.
		Assert.Equal(3, Application.loadedLevel);
		Assert.NotNull(State<InGameState>());
	}

	[Fact]
	public void MultipliersStayAtOneUnder120mAndTenPlaysGoToTheGame()
	{
		PlayerPrefs.SetInt("PlayCount", 10);
		NewDataController();
		StartSlots();
		Do("click BtnSpin");
		Run(3.7f);
		Assert.Equal(new[] { "x1", "x1", "x1" }, new[] { Multiplier(1), Multiplier(2), Multiplier(3) });
		Run(1f);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void AtMostTwoReelsLockAndLockedReelsKeepTheirSymbol()
	{
		PlayerPrefs.SetInt("Slot1", 4);
		StartSlots();
		Do("click LockButtons/BtnLock1");
		Do("click LockButtons/BtnLock2");
		// The third lock is refused, because at most two reels can be locked at once.
		Do("click LockButtons/BtnLock0");
		Assert.Equal("btn_slots_lock", Label<UISprite>(SLOTS + "LockButtons/BtnLock1").spriteName);
		Assert.Equal("btn_slots_unlocked", Label<UISprite>(SLOTS + "LockButtons/BtnLock0").spriteName);
		Assert.Equal(new[] { 0, 1, 1 }, new[] { PlayerPrefs.GetInt("BtnLock0"), PlayerPrefs.GetInt("BtnLock1"), PlayerPrefs.GetInt("BtnLock2") });
		// Clicking a locked reel again unlocks it.
		Do("click LockButtons/BtnLock2");
		Assert.Equal(0, PlayerPrefs.GetInt("BtnLock2"));
		Do("click BtnSpin");
		Run(0.5f);
		Assert.Equal(-1082f, Find(SLOTS + "Slots/ItemPanel/Items2").transform.localPosition.y);
		// Reel 1 stays locked during the spin, so its saved symbol 4 is kept.
		Assert.Equal(4, PlayerPrefs.GetInt("Slot1"));
	}

	[Fact]
	public void LockedReelsCountTheDrinkTheyShowOnce()
	{
		PlayerPrefs.SetFloat("Meters", 200f);
		PlayerPrefs.SetInt("Slot0", 5);
		PlayerPrefs.SetFloat("Multiplier0", 3f);
		PlayerPrefs.SetInt("BtnLock0", 1);
		PlayerPrefs.SetInt("Slot1", 2);
		PlayerPrefs.SetInt("BtnLock1", 1);
		PlayerPrefs.SetInt("Slot2", 1);
		PlayerPrefs.SetFloat("Multiplier2", 5f);
		NewDataController();
		StartSlots();
		// The reel 1 label shows x3 although no Multiplier1 was saved.
		Assert.Equal("x3", Multiplier(2));
		Do("click LockButtons/BtnLock0");
		// These clicks unlock reel 0 and lock reel 2, leaving reels 1 and 2 locked on their saved
		// symbols.
		Do("click LockButtons/BtnLock2");
		Do("click BtnSpin");
		Run(3.7f);
		float spun = new[] { 6f, 15f, 30f, 32f, 20f, 43f }[PlayerPrefs.GetInt("Slot0")] * PlayerPrefs.GetFloat("Multiplier0");
		// The locked reels add symbol 2 at x3 (30 × 3) and symbol 1 at x5 (15 × 5), each counted
		// once alongside the spun reel 0.
		Assert.Equal((spun + 30f * 3f + 15f * 5f) / 6f, GameManager.instance.drunkPercentage, 3);
	}

	[Fact]
	public void GameOverTriesAgainOrGoesToTheMenu()
	{
		Scenes.Register();
		Game.instance.ChangeState(GameStateType.GAME_OVER);
		Do("click BtnTryAgain");
		Run(1.1f);
		Assert.Equal(2, Application.loadedLevel);
		Assert.NotNull(State<InGameState>());

		// Game over is entered again in the same test, and this time the menu button is reached by
		// its CenterAnchor path.
		Game.instance.ChangeState(GameStateType.GAME_OVER);
		Do("click CenterAnchor/BtnMenu");
		Run(1.1f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(State<MainMenuState>());
	}

	[Fact]
	public void SocialOverTheMenuGoesBackToIt()
	{
		LoadMenu();
		// The menu root is the grandparent of the story mode button.
		GameObject menu = Find("CenterAnchor/BtnStoryMode").transform.parent.parent.gameObject;
		Game.instance.PushState(GameStateType.SOCIAL);
		// Pushing SOCIAL hides the menu. Back reactivates it, showing that social was layered over
		// the menu rather than replacing it.
		Assert.False(menu.activeSelf);
		Do("click Navigation/BtnBack");
		Assert.True(menu.activeSelf);
		Do("click BtnStoryMode");
		Run(2f);
		Assert.Equal(5, Application.loadedLevel);
	}
}
