/*
 * Loads the game-over panel prefab through BasicView.Create and finds its Try Again and Menu
 * buttons by child path. Their UIEventListener clicks are passed on to the public onClickTryAgain
 * and onClickMenu delegates, which GameOverState subscribes to.
 */
using UnityEngine;

public class GameOverView : BasicView {
   
    private const string GAME_OVER_PANEL = "Prefabs/GUI/GameOverPanel";
    private const string BTN_TRY_AGAIN = "CenterAnchor/BtnTryAgain";
    private const string BTN_MENU = "CenterAnchor/BtnMenu";
   
    public UIEventListener.VoidDelegate onClickTryAgain;
    public UIEventListener.VoidDelegate onClickMenu;

    public static GameOverView Create(){
        return BasicView.Create<GameOverView>(GAME_OVER_PANEL);
    }

    void Awake(){
        UIEventListener.Get(GetChild(BTN_TRY_AGAIN)).onClick += OnClickTryAgain;
        UIEventListener.Get(GetChild(BTN_MENU)).onClick += OnClickMenu;
    }

    void OnClickTryAgain(GameObject go){
        // A click with no subscriber does nothing.
        if (onClickTryAgain != null)
            onClickTryAgain (go);
    }

    void OnClickMenu(GameObject go){
        if (onClickMenu != null) {
            onClickMenu (go);
        }
    }
}
