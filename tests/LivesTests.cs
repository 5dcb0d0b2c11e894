/*
 * Checks life counting and regeneration in CharacterLife from saved preferences. StartLives writes
 * the life count, the remaining regen time and, optionally, a quit time some seconds in the past,
 * then adds the component and runs one frame so it reads them. Each case then changes lives
 * directly, lets the clock run, or raises the ad-closed flag.
 */
using System;
using UnityEngine;
using Xunit;

public class LivesTests : GameTest
{
	static CharacterLife StartLives(int lives, float regenTime, double secondsSinceQuit)
	{
		PlayerPrefs.SetInt("CurrentLife", lives);
		PlayerPrefs.SetFloat("RegenTime", regenTime);
		// Zero seconds writes no QuitTime, while a negative value puts the quit time in the
		// future, as a clock set back would. The time is stored as the DateTime binary form inside
		// a string.
		if (secondsSinceQuit != 0) PlayerPrefs.SetString("QuitTime", DateTime.Now.AddSeconds(-secondsSinceQuit).ToBinary().ToString());
		CharacterLife life = new GameObject("CharacterLife").AddComponent<CharacterLife>();
		Loop.Frame();
		return life;
	}

	[Fact]
	public void LosingALifeStartsTheRegenTimerAndGainingAllBackResetsIt()
	{
		CharacterLife life = StartLives(10, 0f, 0);
		// Losing the first life starts a 300 s timer, and dropping 20 more clamps the count at 0.
		life.UpdateLifeCount(-1);
		Assert.Equal(9, life.currentLifeCount);
		Assert.Equal(300f, life.totalRegenTime);
		life.UpdateLifeCount(-20);
		Assert.Equal(0, life.currentLifeCount);
		Assert.Equal(2999.9f, life.totalRegenTime, 2);
		// Gaining back to 10 clears the timer and saves the count.
		life.UpdateLifeCount(10);
		Assert.Equal(10, life.currentLifeCount);
		Assert.Equal(0f, life.totalRegenTime);
		Assert.Equal(10, PlayerPrefs.GetInt("CurrentLife"));
	}

	[Fact]
	public void TimeAwaySinceTheSavedQuitAddsLives()
	{
		// 1500 s left for 5 missing lives is 300 s each. Being away 650 s brings 2 lives back and
		// leaves about 850 s, with a few seconds' slack for the run time itself.
		CharacterLife life = StartLives(5, 1500f, 650);
		Assert.Equal(7, life.currentLifeCount);
		Assert.InRange(life.totalRegenTime, 845f, 851f);
	}

	[Fact]
	public void AClockSetBackRemovesLives()
	{
		// A quit time 400 s ahead raises the 1500 s owed to 1900 s. At 300 s a life that is seven
		// missing lives, so 3 remain.
		CharacterLife life = StartLives(5, 1500f, -400);
		Assert.Equal(3, life.currentLifeCount);
	}

	[Fact]
	public void TimeAwayLongerThanTheRegenTimeFillsAllLives()
	{
		CharacterLife life = StartLives(2, 600f, 4000);
		Assert.Equal(10, life.currentLifeCount);
		Assert.Equal(0f, life.totalRegenTime);
	}

	[Fact]
	public void TheRegenCountdownAddsALife()
	{
		// Starting at 600.5 s, the timer crosses the 600 s mark within 0.6 s, so one life comes
		// back and the next timer shows 09:59.
		CharacterLife life = StartLives(8, 600.5f, 0);
		Run(0.6f);
		Assert.Equal(9, life.currentLifeCount);
		Assert.Equal("09:59", life.ComputeTimer(life.totalRegenTime));
	}

	[Fact]
	public void ComputeTimerShowsMinutesAndSeconds()
	{
		CharacterLife life = new GameObject().AddComponent<CharacterLife>();
		// 125.5 s shows as 02:05, because the fraction of a second is dropped.
		Assert.Equal("02:05", life.ComputeTimer(125.5f));
		Assert.Equal("00:00", life.ComputeTimer(0f));
	}

	[Fact]
	public void AClosedAdGivesALifeOnce()
	{
		CharacterLife life = StartLives(5, 1500f, 0);
		UnityAds.instance.isAdsClosed = true;
		// Two frames confirm that a closed ad gives one life only: 1500 s less 300 s is 1200 s,
		// and the flag is cleared.
		Loop.Frame();
		Loop.Frame();
		Assert.Equal(6, life.currentLifeCount);
		Assert.Equal(1200f, life.totalRegenTime, 0);
		Assert.False(UnityAds.instance.isAdsClosed);
		Assert.Contains("SlotWin2", AudioSource.played);
	}
}
