/*
 * Runs the game-over state. On start it creates the GameOverView, subscribes to its two button
 * events, runs the base start, then caches the Game and TransitionManager singletons and starts
 * the background music. Try Again loads the in-game scene and state, and Menu loads the menu scene
 * with the main-menu state, each after a click sound. OnEnd unsubscribes before the base end.
 */
using UnityEngine;

public class GameOverState : BasicGameState {

    Game _game;
    TransitionManager _transition;

    public override void OnStart ()
    {
        view = GameOverView.Create ();
        AddGUIListeners ();
        base.OnStart ();

        Init();
    }

    public override void OnUpdate ()
    {
        base.OnUpdate();
    }

    public override void OnEnd ()
    {
        RemoveGUIListeners ();
        base.OnEnd ();
    }

    void Init(){
        _game = Game.instance;
        _transition = TransitionManager.instance;
        static_audiomanager.getInstance.play_bgm("Audio/BGM/bgm_v2");
   }

    void AddGUIListeners() {
        GameOverView gameOverView = view as GameOverView;
        gameOverView.onClickTryAgain += OnClickTryAgain;
        gameOverView.onClickMenu += OnClickMenu;
    }

    void RemoveGUIListeners() {
        GameOverView gameOverView = view as GameOverView;
        // Removes the same method groups that AddGUIListeners added, so the view keeps no handlers
        // into this state.
        gameOverView.onClickTryAgain -= OnClickTryAgain;
        gameOverView.onClickMenu -= OnClickMenu;
    }

    void OnClickTryAgain(GameObject go) {
        static_audiomanager.getInstance.play_sfx("Audio/SFX/click",transform.position);
        // The two 1f arguments match those used by OnClickMenu.
        _transition.LoadScene(SceneType.IN_GAME,GameStateType.IN_GAME,1f,1f);
    }

    void OnClickMenu(GameObject go) {
        static_audiomanager.getInstance.play_sfx("Audio/SFX/click",transform.position);
        _transition.LoadScene(SceneType.MENU,GameStateType.MAIN_MENU,1f,1f);
    }
}
