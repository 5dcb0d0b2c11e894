/*
 * Checks the Game state stack: PushState hides the state beneath and Back pops back to it,
 * ChangeState clears the whole stack, and the state beneath keeps updating only when the top state
 * is transparent.
 */
using UnityEngine;
using Xunit;

public class GameStateTests : GameTest
{
	[Fact]
	public void PushPausesTheStateBelowAndPopResumesIt()
	{
		Game game = Game.instance;
		game.ChangeState(GameStateType.GAME_OVER);
		// The root of the game-over view sits two parents above its try-again button.
		GameObject gameOver = Find("CenterAnchor/BtnTryAgain").transform.parent.parent.gameObject;
		game.PushState(GameStateType.SOCIAL);
		Assert.False(gameOver.activeSelf);
		GameObject back = Find("TopAnchor/Navigation/BtnBack");
		Click(back);
		Loop.Frame();
		Assert.True(gameOver.activeSelf);
		// After Back and one frame, the social view object is destroyed and its state component is
		// gone.
		Assert.False(back);
		Assert.Null(game.GetComponent<SocialState>());
	}

	[Fact]
	public void ChangeEndsEveryState()
	{
		Game game = Game.instance;
		game.ChangeState(GameStateType.GAME_OVER);
		game.PushState(GameStateType.SOCIAL);
		game.ChangeState(GameStateType.SOCIAL);
		Loop.Frame();
		Assert.Null(game.GetComponent<GameOverState>());
		// Exactly one SocialView is left, from the state just changed to, so the pushed one was
		// removed as well.
		Assert.Single(Object.FindObjectsOfType(typeof(SocialView)));
	}

	[Fact]
	public void OnlyATransparentTopLetsTheStateBelowUpdate()
	{
		new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		Game game = Game.instance;
		game.ChangeState(GameStateType.MAIN_MENU);
		game.PushState(GameStateType.SOCIAL);
		// PopupManager.close serves as a probe: it stays set while the opaque social state is on
		// top, and it is cleared only after that state is made transparent.
		PopupManager.instance.close = true;
		Loop.Frame();
		Assert.True(PopupManager.instance.close);
		game.GetComponent<SocialState>().isTransparent = true;
		Loop.Frame();
		Assert.False(PopupManager.instance.close);
	}
}
