using UnityEngine;

/// <summary>
/// Base of the game's states. Pause hides the view, resume shows it, and end closes it.
/// </summary>
public class BasicGameState : MonoBehaviour, IState
{
	protected BasicView view;
	protected Game stateManager;

	private bool _isTransparent;

	public bool isTransparent {
		get { return _isTransparent; }
		set { _isTransparent = value; }
	}

	public virtual void OnStart () {
		stateManager = Game.instance;
		if (view != null) {
			view.Show(false);
		}
	}

	public virtual void OnUpdate () {
	}

	public virtual void OnPause () {
		if (view != null) {
			view.Hide(false);
		}
	}

	public virtual void OnResume () {
		if (view != null) {
			view.Show(false);
		}
	}

	public virtual void OnResume (object data) {
		OnResume();
	}

	public virtual void OnEnd () {
		if (view != null) {
			view.Close(false);
		}
	}
}
