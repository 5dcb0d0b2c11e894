/*
 * Drives the main menu scene through console commands and NGUI clicks. It covers the lives, timer,
 * distance and character panels, spending a life to play, the no-lives popup, settings and
 * credits, character selection and customization, camera drag and the social buttons. Preferences
 * are written before NewDataController and LoadMenu so the menu starts from them, and some cases
 * drop the DataController again afterwards to check what was saved.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Path prefix of the labels in the character info panel.
	/// </summary>
	const string CHARACTER = "CenterAnchor/CharacterScrollView/Character1/";

	static string Text(string path) { return Label<UILabel>(path).text; }

	[Fact]
	public void MenuShowsLivesTimerDistanceAndTheSelectedCharacter()
	{
		PlayerPrefs.SetInt("CurrentLife", 7);
		PlayerPrefs.SetFloat("RegenTime", 900f);
		PlayerPrefs.SetFloat("TotalMeters", 1234.6f);
		PlayerPrefs.SetInt("CharIndex", 2);
		NewDataController();
		LoadMenu();
		Assert.Equal("7", Text("CenterAnchor/BtnStoryMode/LblHeartCount"));
		// 900 s less the 2 s that LoadMenu runs is 898 s, shown as 14:58; 1234.6 m shows rounded
		// as 1235m.
		Assert.Equal("14:58", Text("CenterAnchor/BtnStoryMode/LblRegenTimer"));
		Assert.Equal("1235m", Text("TopRightAnchor/Distance/LblDistance"));
		// Index 2 is a locked character, so its unlock condition is shown.
		Assert.Equal("BRUCE", Text(CHARACTER + "LblName"));
		Assert.Equal("SINGLE AND READY TO MINGLE!.", Text(CHARACTER + "LblDescription"));
		Assert.Equal("Walk 10000m to unlock.", Text(CHARACTER + "LblUnlockDescription"));

		// Three more lives fill the count to 10 and the timer reads FULL. Index 1 is unlocked, so
		// its unlock line is empty.
		CharacterLife.instance.UpdateLifeCount(3);
		MainMenuState.instance.SetCharacterInfo(1);
		Loop.Frame();
		Assert.Equal("FULL", Text("CenterAnchor/BtnStoryMode/LblRegenTimer"));
		Assert.Equal("10", Text("CenterAnchor/BtnStoryMode/LblHeartCount"));
		Assert.Equal(string.Empty, Text(CHARACTER + "LblUnlockDescription"));
	}

	[Fact]
	public void PlaySpendsALifeAndLoadsTheSlots()
	{
		LoadMenu();
		Do("click BtnStoryMode");
		Run(0.05f);
		// A second click 0.05 s after the first still spends only one life.
		Do("click BtnStoryMode");
		Run(0.4f);
		// 0.4 s after the clicks, the heart is at three times its scale.
		Assert.Equal(new Vector3(3, 3, 3), Find("CenterAnchor/BtnStoryMode/SPHeart").transform.localScale);
		Run(1.5f);
		Assert.Equal(9, CharacterLife.instance.currentLifeCount);
		Assert.Equal(5, Application.loadedLevel);
		Assert.NotNull(State<SlotsState>());
		Assert.Contains("click", AudioSource.played);
	}

	[Fact]
	public void PlayWithoutLivesOpensThePopupInstead()
	{
		// With no lives and time still owed, Play opens a message popup with only an OK button and
		// the menu stays up.
		PlayerPrefs.SetInt("CurrentLife", 0);
		PlayerPrefs.SetFloat("RegenTime", 2000f);
		LoadMenu();
		Do("click BtnStoryMode");
		Run(1.5f);
		Assert.Equal(0, CharacterLife.instance.currentLifeCount);
		Assert.NotNull(State<MainMenuState>());
		Assert.Equal("NO LIVES LEFT. A NEW ONE COMES SOON.", Text("CenterAnchor/LblMessage"));
		Assert.False(Find("CenterAnchor/BtnCancel").activeSelf);
		UICamera.Notify(Find("CenterAnchor/BtnOk"), "OnClick", null);
		// OK sets close, and the next frame removes the popup and clears close again.
		Assert.True(PopupManager.instance.close);
		Loop.Frame();
		Assert.Null(Find("CenterAnchor/LblMessage"));
		Assert.False(PopupManager.instance.close);
	}

	[Fact]
	public void SettingsFlipTheSavedChoicesTheSpritesAndTheAudio()
	{
		LoadMenu();
		GameObject music = Find("TopLeftAnchor/BtnMusic");
		// The settings buttons stay hidden until the settings button slides them out to y = -235
		// in 0.6 s.
		Assert.False(music.activeSelf);
		Do("click BtnSettings");
		Run(0.6f);
		Assert.Equal(-235f, music.transform.localPosition.y, 3);
		Do("click BtnMusic");
		Do("click BtnVolume");
		Do("click BtnHD");
		Assert.Equal("btn_music_off", music.GetComponent<UISprite>().spriteName);
		Assert.Equal("btn_sound_off", Label<UISprite>("TopLeftAnchor/BtnVolume").spriteName);
		Assert.Equal("btn_HD", Label<UISprite>("TopLeftAnchor/BtnHD").spriteName);
		// With sound and music off, play_bgm returns null instead of a source.
		Assert.False(static_audiomanager.getInstance.isSFXOn());
		Assert.False(static_audiomanager.getInstance.isBGMOn());
		Assert.Null(static_audiomanager.getInstance.play_bgm("Audio/BGM/bgm_v2"));
		Do("click BtnSettings");
		Run(1f);
		Assert.False(music.activeSelf);

		// Dropping the DataController and reading the settings again shows that the three flips
		// were saved.
		NewDataController();
		Settings saved = DataController.instance.settingsData;
		Assert.False(saved.MusicOn);
		Assert.False(saved.BgmOn);
		Assert.True(saved.HDOn);
		Do("click BtnSettings");
		Do("click BtnMusic");
		Assert.Equal("btn_music", music.GetComponent<UISprite>().spriteName);
		Assert.True(static_audiomanager.getInstance.isSFXOn());
	}

	[Fact]
	public void CreditsFadeInRollLoopAndClose()
	{
		LoadMenu();
		Do("click BtnSettings");
		Do("click BtnCredits");
		Run(0.6f);
		UIPanel panel = Label<UIPanel>("CenterAnchor/CreditsPanel");
		Assert.Equal(1f, panel.alpha);
		Transform roll = Find("CreditsScrollView/LblCredits").transform;
		float highest = 0f;
		bool loopedBack = false;
		// Over 60 × 24 frames, loopedBack is set once the roll's y falls below the highest y seen,
		// meaning it wrapped back after scrolling up.
		for (int i = 0; i < 60 * 24; i++) {
			Loop.Frame();
			loopedBack |= roll.localPosition.y < highest;
			highest = Mathf.Max(highest, roll.localPosition.y);
		}
		Assert.True(highest > 1f && loopedBack);
		Do("click BtnClose");
		// Closing fades the panel back to 0 and switches the roll off.
		Run(0.6f);
		Assert.Equal(0f, panel.alpha);
		Assert.False(roll.gameObject.activeSelf);
	}

	[Fact]
	public void ChoosingAnUnlockedCharacterWalksItInAndSavesIt()
	{
		LoadMenu();
		Do("click BtnCharacterSelect");
		Run(1.1f);
		// The character list slides in until its first entry sits at x = -105.
		Assert.Equal(-105f, Find("CharacterScrollView/Character1").transform.localPosition.x, 2);
		Do("click CharacterScrollView/Character2");
		GameObject derek = Characters.persistentInstance.characterList[0], gwen = Characters.persistentInstance.characterList[1];
		Assert.True(gwen.activeSelf);
		Do("click CharacterScrollView/Character1");
		Assert.Equal("GWEN", Text(CHARACTER + "LblName"));
		// After 4 s the previous character is hidden and the chosen one has walked to within 0.2
		// of the base position; index 1 is saved and set on GameManager.
		Run(4f);
		Assert.False(derek.activeSelf);
		Assert.True(Characters.persistentInstance.onBaseTransform);
		Assert.True((gwen.transform.position - new Vector3(1.02f, 0.26f, 2.44f)).magnitude <= 0.2f);
		Assert.Equal(1, DataController.instance.ActiveCharIndex);
		Assert.Equal(1, GameManager.instance.selectedCharIndex);

		Do("click CharacterScrollView/Character3");
		// Index 2 is locked: it shows its unlock condition, but the active index stays 1 and its
		// model stays hidden.
		Assert.Equal("Walk 10000m to unlock.", Text(CHARACTER + "LblUnlockDescription"));
		Assert.Equal(1, Characters.persistentInstance.activeCharIndex);
		Assert.False(Characters.persistentInstance.characterList[2].activeSelf);
	}

	[Fact]
	public void BackSwapsALockedActiveCharacterForAnUnlockedOne()
	{
		// A saved index of 3 points at a locked character, so leaving selection with Back falls
		// back to index 0 and hides the back button.
		PlayerPrefs.SetInt("CharIndex", 3);
		NewDataController();
		LoadMenu();
		Do("click BtnCharacterSelect");
		Do("click BtnBack");
		Assert.Equal(0, Characters.persistentInstance.activeCharIndex);
		Assert.Equal(0, GameManager.instance.selectedCharIndex);
		Assert.False(Find("CharacterScrollView/Character1/BtnBack").activeSelf);
	}

	[Fact]
	public void TappingTheModelCustomizesItAndTheStepsAreSaved()
	{
		LoadMenu();
		// Tapping the model's head opens the customize panel. After the 1 s it takes to come in,
		// the head, next-body and previous-torso steps give head 1, body 2 and lower body 1.
		Do("tap Head");
		Assert.True(Find("CenterAnchor/CustomizePanel").activeSelf);
		Run(1f);
		Do("tap Head");
		Do("click CustomizeBody/BtnNext");
		Do("click CustomizeTorso/BtnPrevious");
		Costume costume = DataController.instance.GetCostume(0);
		Assert.Equal(new[] { 1, 2, 1 }, new[] { costume.head, costume.body, costume.lowerBody });

		// A reset loop and a new DataController on the same preferences play a fresh launch, and
		// the model shows the saved colours.
		Loop.Reset();
		NewDataController();
		LoadMenu();
		Apparel apparel = Characters.persistentInstance.characterList[0].GetComponent<Apparel>();
		Assert.Equal(Color.red, apparel.Head.material.color);
		Assert.Equal(Color.green, apparel.Body.material.color);
	}

	[Fact]
	public void ALockedCharacterIsNotCustomized()
	{
		// Character 2 is locked, so tapping and clicking through customization leaves its costume
		// at 0.
		PlayerPrefs.SetInt("CharIndex", 2);
		NewDataController();
		LoadMenu();
		Do("tap Head");
		Run(1f);
		Do("tap Tops");
		Do("click CustomizeHead/BtnNext");
		Assert.Equal(0, DataController.instance.GetCostume(2).body);
		Assert.Equal(0, DataController.instance.GetCostume(2).head);
	}

	[Fact]
	public void DraggingTurnsTheCameraAndItEasesBack()
	{
		LoadMenu();
		float start = Camera.main.transform.eulerAngles.y;
		// Dragging 300 turns the camera more than 2 degrees, and within 5 s it eases back to the
		// starting yaw, to the nearest degree.
		Do("drag 300");
		Assert.True(Camera.main.transform.eulerAngles.y > start + 2f);
		Run(5f);
		Assert.Equal(start, Camera.main.transform.eulerAngles.y, 0);
	}

	[Fact]
	public void FacebookOpensThePageGameCenterClicksAndCustomizeIsForwarded()
	{
		LoadMenu();
		// Console output is captured because OpenURL calls appear there; the page is opened both
		// by an app link and by a web link.
		string shown = Captured(() => Do("click BtnFacebook"));
		Assert.Contains("OpenURL fb://www.facebook.com/profile.php?id=100000000000000", shown);
		Assert.Contains("OpenURL https://www.facebook.com/profile.php?id=100000000000000", shown);
		// Clearing played first checks that Game Center plays only the click sound.
		AudioSource.played.Clear();
		Do("click BtnGameCenter");
		Assert.Equal(new[] { "click" }, AudioSource.played);
		GameObject customized = null;
		(Object.FindObjectOfType(typeof(MainMenuView)) as MainMenuView).onClickCustomize = go => customized = go;
		Do("click BtnCustomize");
		Assert.Same(Find("TopLeftAnchor/BtnCustomize"), customized);
	}
}
