using UnityEngine;

/// <summary>
/// The state machine. States are components on this object, kept on a StateQueue: the top one is
/// the current state, the ones below it are paused.
/// </summary>
public class Game : MonoSingleton<Game>
{
	private StateQueue _states = new StateQueue();

	void Start () {
		// The splash reaches the menu with LoadLevel only, so an empty stack starts the menu.
		if (!_states.NotEmpty()) {
			ChangeState(GameStateType.MAIN_MENU);
		}
	}

	void Update () {
		IState top = _states.Peek();
		if (top == null) {
			return;
		}
		// A transparent top lets the state below it keep running.
		if (top.isTransparent && _states.Previous() != null) {
			_states.Previous().OnUpdate();
		}
		top.OnUpdate();
	}

	/// <summary>
	/// Ends every state on the stack, then starts the new one.
	/// </summary>
	public void ChangeState (GameStateType type) {
		while (_states.NotEmpty()) {
			EndState(_states.Pop());
		}
		StartState(type);
	}

	/// <summary>
	/// Pauses the current state and starts the new one over it.
	/// </summary>
	public void PushState (GameStateType type) {
		if (_states.Peek() != null) {
			_states.Peek().OnPause();
		}
		StartState(type);
	}

	/// <summary>
	/// Ends the current state and resumes the one below it.
	/// </summary>
	public void PopState () {
		IState state = _states.Pop();
		if (state != null) {
			EndState(state);
		}
		if (_states.Peek() != null) {
			_states.Peek().OnResume();
		}
	}

	private void StartState (GameStateType type) {
		IState state = CreateState(type);
		if (state == null) {
			Debug.Log("No state for " + type);
			return;
		}
		_states.Push(state);
		state.OnStart();
	}

	private void EndState (IState state) {
		state.OnEnd();
		Destroy(state as Component);
	}

	private IState CreateState (GameStateType type) {
		switch (type) {
		case GameStateType.MAIN_MENU:
			return gameObject.AddComponent<MainMenuState>();
		case GameStateType.IN_GAME:
			return gameObject.AddComponent<InGameState>();
		case GameStateType.SLOTS:
			return gameObject.AddComponent<SlotsState>();
		case GameStateType.SOCIAL:
			return gameObject.AddComponent<SocialState>();
		case GameStateType.GAME_OVER:
			return gameObject.AddComponent<GameOverState>();
		default:
			return null;
		}
	}
}
