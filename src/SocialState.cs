/*
 * Game state for the social screen. It creates its view on start, hooks the back button to pop the
 * state manager's top state, and unhooks the button on end.
 */
using UnityEngine;

public class SocialState : BasicGameState {
	public override void OnStart () {
        view = SocialView.Create();

        AddGUIListeners();
		
        base.OnStart();
	}
	
	public override void OnUpdate () {
        base.OnUpdate();
	}

    public override void OnEnd() {
        RemoveGUIListeners();
        base.OnEnd();
    }

    void AddGUIListeners() {
        ((view as SocialView).navigationView).onClickBack += OnClickBack;
    }

    void RemoveGUIListeners() {
        ((view as SocialView).navigationView).onClickBack -= OnClickBack;
    }

    void OnClickBack(GameObject go) {
        stateManager.PopState();
    }
}
