/*
 * Tests for the saved game data, reached through DataController and SaveData. Values set on the
 * shared instance must come back in a freshly constructed DataController. The tests also pin down
 * the default players and settings, the add and set rules of SaveData, and how Life moves near
 * zero.
 */
using UnityEngine;
using Xunit;

public class SavedGameTests : GameTest
{
	[Fact]
	public void SetterChangesAreReadBackByANewDataController()
	{
		DataController data = DataController.instance;
		data.Life = 2;
		// Life 2 plus -1 gives the 1 read back below.
		data.setPlayerLife(-1);
		data.setPlayerCoins(50);
		data.setBestDistance(300f);
		// Best distance keeps the larger value: 300 followed by 120 leaves 300.
		data.setBestDistance(120f);
		data.setTotalDistance(1200f);
		// Total distance accumulates: 1200 + 300 = 1500.
		data.setTotalDistance(300f);
		data.SetPlayCount();
		data.SaveActiveCharacter(2);
		// Only music is switched off, so BGM stays on when read back.
		data.setMusic(false);
		data.setHD(true);
		data.GetPlayer(2).IsLocked = false;
		// This is called after unlocking player 2, so the new controller reads player 2 as
		// unlocked while player 3 keeps its default lock.
		data.setPlayer();

		// The asserted values differ from these zero arguments, so they come from what the setters
		// saved.
		DataController again = new DataController(0, 0, 0f, 0f, 0, 0);
		Assert.Equal(1, again.Life);
		Assert.Equal(50, again.Coins);
		Assert.Equal(300f, again.BestDistance);
		Assert.Equal(1500f, again.TotalDistance);
		Assert.Equal(1, again.PlayCount);
		Assert.Equal(2, again.ActiveCharIndex);
		Assert.False(again.settingsData.MusicOn);
		Assert.True(again.settingsData.BgmOn);
		Assert.True(again.settingsData.HDOn);
		Assert.False(again.GetPlayer(2).IsLocked);
		Assert.True(again.GetPlayer(3).IsLocked);
	}

	[Fact]
	public void DefaultsGiveFourPlayersWithTheLastTwoLocked()
	{
		DataController data = DataController.instance;
		Assert.Equal(new[] { "DEREK", "GWEN", "BRUCE", "JENNILYN" }, new[] { data.GetPlayer(0).Name, data.GetPlayer(1).Name, data.GetPlayer(2).Name, data.GetPlayer(3).Name });
		Assert.False(data.GetPlayer(1).IsLocked);
		Assert.True(data.GetPlayer(2).IsLocked);
		Assert.Equal("Walk 10000m to unlock.", data.GetPlayer(2).UnlockDescription);
		Assert.Equal("Walk 20000m to unlock.", data.GetPlayer(3).UnlockDescription);
		Assert.Equal(string.Empty, data.GetPlayer(0).UnlockDescription);
		Assert.Equal(0, data.GetCostume(3).body);
		// Index 4 lies past the four default players and yields null.
		Assert.Null(data.GetPlayer(4));
		Assert.True(data.settingsData.MusicOn);
		Assert.False(data.settingsData.HDOn);
	}

	[Fact]
	public void AddWritesOnlyAMissingKeyAndSetOnlyAnExistingOne()
	{
		SaveData.addIntData("Key", 1);
		// The second add leaves 1 because the key already exists.
		SaveData.addIntData("Key", 2);
		Assert.Equal(1, SaveData.getIntData("Key"));
		SaveData.setIntData("Key", 3);
		Assert.Equal(3, SaveData.getIntData("Key"));
		// Setting a key that is missing writes nothing, and reading it back gives an empty string.
		SaveData.setStringData("Missing", "x");
		Assert.False(SaveData.hasKey("Missing"));
		Assert.Equal(string.Empty, SaveData.getStringData("Missing"));
	}

	[Fact]
	public void LifeStopsChangingOnceItReachesZero()
	{
		DataController data = DataController.instance;
		data.Life = 1;
		data.setPlayerLife(-3);
		Assert.Equal(-2, data.Life);
		// From -2, adding 5 gives 0 rather than 3, and a further 5 leaves it at 0.
		data.setPlayerLife(5);
		Assert.Equal(0, data.Life);
		data.setPlayerLife(5);
		Assert.Equal(0, data.Life);
	}
}
