/*
 * Runs one play of the run in the game or tutorial scene. OnStart builds the view, wires its
 * buttons and then calls base.OnStart to show it. It hides the pause and game over panels and
 * starts a countdown that holds the player still and then starts recording. Each frame OnUpdate
 * writes PController's distance to the meter label, and OnEnd unhooks the buttons and stops
 * recording. Pause and resume only flip GameManager's isPaused, while menu and restart load a
 * scene through TransitionManager.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The run, in the game and the tutorial scene: counts down, then records until the player's run
/// ends.
/// </summary>
public class InGameState : BasicGameState
{
	public static InGameState instance;

	private InGameView _inGameView;

	/// <summary>
	/// Unity runs Awake while Game adds this component, before OnStart, so instance is already set
	/// when the state starts.
	/// </summary>
	void Awake () {
		instance = this;
	}

	public override void OnStart () {
		view = InGameView.Create();
		_inGameView = view as InGameView;
		AddGUIListeners();
		base.OnStart();

		_inGameView.PausePanel.SetActive(false);
		_inGameView.GameOverPanel.SetActive(false);
		// Build index is SceneType plus one because index 0 is the splash, so the tutorial panel
		// shows only while the tutorial scene is loaded.
		_inGameView.TutorialPanel.SetActive(Application.loadedLevel == (int)SceneType.TUTORIAL + 1);
		StartCoroutine(CountDown());
	}

	public override void OnUpdate () {
		base.OnUpdate();
		if (PController.instance != null) {
			// The format {0:0} rounds to a whole number, so a distance of 12.6 shows as 13m.
			_inGameView.LblMeter.text = string.Format("{0:0}m", PController.instance.distance);
		}
	}

	public override void OnEnd () {
		RemoveGUIListeners();
		RecordManager.instance.StopRecording();
		base.OnEnd();
	}

	/// <summary>
	/// Counts 3, 2, 1 while istart holds the run, then lets it go and starts recording.
	/// </summary>
	IEnumerator CountDown () {
		PController.instance.istart = true;
		for (int i = 3; i > 0; i--) {
			_inGameView.LblCountDown.text = i.ToString();
			yield return new WaitForSeconds(1f);
		}
		_inGameView.LblCountDown.text = string.Empty;
		PController.instance.istart = false;
		RecordManager.instance.StartRecording();
	}

	void AddGUIListeners () {
		_inGameView.onClickPause += OnClickPause;
		_inGameView.onClickResumeGame += OnClickResumeGame;
		_inGameView.onClickRestartGame += OnClickRestartGame;
		_inGameView.onClickMenu += OnClickMenu;
		_inGameView.onClickRecalibrate += OnClickRecalibrate;
	}

	/// <summary>
	/// Removes exactly the handlers AddGUIListeners added; OnEnd calls it before base.OnEnd closes
	/// the view.
	/// </summary>
	void RemoveGUIListeners () {
		_inGameView.onClickPause -= OnClickPause;
		_inGameView.onClickResumeGame -= OnClickResumeGame;
		_inGameView.onClickRestartGame -= OnClickRestartGame;
		_inGameView.onClickMenu -= OnClickMenu;
		_inGameView.onClickRecalibrate -= OnClickRecalibrate;
	}

	void OnClickPause (GameObject go) {
		static_audiomanager.getInstance.play_sfx("Audio/SFX/click", transform.position);
		GameManager.instance.isPaused = true;
		_inGameView.PausePanel.SetActive(true);
	}

	void OnClickResumeGame (GameObject go) {
		static_audiomanager.getInstance.play_sfx("Audio/SFX/click", transform.position);
		GameManager.instance.isPaused = false;
		_inGameView.PausePanel.SetActive(false);
	}

	void OnClickRestartGame (GameObject go) {
		static_audiomanager.getInstance.play_sfx("Audio/SFX/click", transform.position);
		Restart();
	}

	void OnClickMenu (GameObject go) {
		static_audiomanager.getInstance.play_sfx("Audio/SFX/click", transform.position);
		GameManager.instance.isPaused = false;
		TransitionManager.instance.LoadScene(SceneType.MENU, GameStateType.MAIN_MENU, 1f, 1f);
	}

	void OnClickRecalibrate (GameObject go) {
		AccelerometerCalibration.CalibrateAccelerometer();
	}

	/// <summary>
	/// Loads the run again, as the game over screen's try again does.
	/// </summary>
	public void Restart () {
		GameManager.instance.isPaused = false;
		TransitionManager.instance.LoadScene(SceneType.IN_GAME, GameStateType.IN_GAME, 1f, 1f);
	}
}
