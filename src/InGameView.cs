/*
 * Builds the in-game HUD from a prefab and gives callers access to its buttons, labels, sprites
 * and panels. Awake subscribes private handlers to each button's click through NGUI's
 * UIEventListener, and each handler forwards the clicked object to a public delegate only when one
 * is assigned. The properties locate their child nodes by slash-separated path the first time they
 * are read and cache the result in a private field. Unity's overloaded null check means a
 * destroyed cached node reads as null, so the next access looks it up again.
 */
using UnityEngine;
using System.Collections.Generic;

public class InGameView : BasicView {

	#region PREFABS
	/// <summary>
	/// Resource path of the prefab that Create passes to BasicView.Create; the path constants below
	/// are relative to that prefab's root.
	/// </summary>
	private const string IN_GAME_PANEL = "Prefabs/GUI_v2/InGamePanelv2";
	#endregion

	#region UI
	/// <summary>
	/// Paths are built by concatenation, so renaming a parent node only needs its base constant
	/// changed; for example BTN_GAMEOVER_RESTART becomes
	/// "CenterAnchor/GameOverPanel/Buttons/BtnRestart".
	/// </summary>
	private const string PANEL_COMPLETED = "CenterAnchor/GameOverPanel/Completed";
	private const string PANEL_GAMEOVER = "CenterAnchor/GameOverPanel/GameOver";
	private const string GAME_OVER_PANEL	= "CenterAnchor/GameOverPanel";
	private const string BTN_PANEL			= "CenterAnchor/GameOverPanel/Buttons";
	private const string BTN_GAMEOVER_RESTART	= BTN_PANEL + "/BtnRestart";
	private const string BTN_GAMEOVER_MENU		= BTN_PANEL + "/BtnMenu";
	private const string BTN_GAMEOVER_FACEBOOK	= BTN_PANEL + "/BtnFacebook";
	private const string BTN_NEXT				= BTN_PANEL + "/BtnNext";
	/// <summary>
	/// LBL_CURRTIME and LBL_CLEARTIME end in the same "CurrentTime/LblCurrTime" segment but sit
	/// under different panels, so the prefix decides which label is meant.
	/// </summary>
	private const string LBL_CURRTIME			= PANEL_GAMEOVER + "/CurrentTime/LblCurrTime";
	private const string LBL_CURDISTANCE		= PANEL_GAMEOVER + "/DistanceTraveled/LblCurrentDistance";
	private const string LBL_BESTDISTANCE		= PANEL_GAMEOVER + "/DistanceTraveled/LblBestDistance";
	private const string LBL_CLEARTIME			= PANEL_COMPLETED + "/CurrentTime/LblCurrTime";
	private const string LBL_WASTED				= "CenterAnchor/GameOverPanel/LblWasted";
	/// <summary>
	/// Base path of the star images; ImgStars appends the digits 1 to 3 to it.
	/// </summary>
	private const string IMG_STAR				= "CenterAnchor/GameOverPanel/Completed/Stars/Stars";
	private const string LBL_GAMEOVER			= PANEL_GAMEOVER + "/LblGameOver";
	/// <summary>
	/// This label sits under the GameOver panel, not under the Completed panel.
	/// </summary>
	private const string LBL_CLEARED			= PANEL_GAMEOVER + "/LblCleared";
	private const string LBL_COUNTDOWN			= "CenterAnchor/LblCountDown";

	private const string OVERLAY			= "CenterAnchor/GameOverPanel/overlay";

	private const string BTN_PAUSE		= "TopLeft/BtnPause";

	private const string PAUSE_PANEL			= "CenterAnchor/PausePanel";
	private const string BTN_PAUSE_RESUME		= PAUSE_PANEL + "/BtnResume";
	private const string BTN_PAUSE_RESTART		= PAUSE_PANEL + "/BtnRestart";
	private const string BTN_PAUSE_MENU			= PAUSE_PANEL + "/BtnMenu";
	
	private const string BTN_RECALIBRATE	= "CenterAnchor/SpriteBalanceMeter/BtnRecalibrate";
	private const string BTN_TAP		= "BottomAnchor/BtnTap";
	
	private const string SP_TAP_RED 	= "BottomAnchor/BtnTap/SpriteRed";
	private const string TAP_TIMER 		= "BottomAnchor/BtnTap/TapTimer";
	
	private const string TUT_PANEL 		= "CenterAnchor/TutorialPanel";
	private const string SP_TILT 		= "CenterAnchor/TutorialPanel/SpriteTilt";
	private const string SP_HOLD 		= "CenterAnchor/TutorialPanel/SpriteHold";
	
	private const string LBL_METER		= "TopRightAnchor/LblMeter";
	private const string SPR_BALANCE_METER 	= "CenterAnchor/SpriteBalanceMeter";
	private const string LBL_BALANCE	= SPR_BALANCE_METER + "/LblBalance";

	#endregion

	#region EVENTS
	/// <summary>
	/// Subscribers assigned by the controlling code; each receives the GameObject that was clicked,
	/// and an unassigned delegate makes that click do nothing.
	/// </summary>
	public UIEventListener.VoidDelegate onClickTap;
	public UIEventListener.VoidDelegate onClickPause;
	public UIEventListener.VoidDelegate onClickRestart;
	public UIEventListener.VoidDelegate onClickResumeGame;
	/// <summary>
	/// Raised by both the pause panel's restart button and the game-over restart button; a
	/// subscriber can tell them apart only by the GameObject argument.
	/// </summary>
	public UIEventListener.VoidDelegate onClickRestartGame;
	public UIEventListener.VoidDelegate onClickMenu;
	public UIEventListener.VoidDelegate onClickNext;
	public UIEventListener.VoidDelegate onClickFacebook;
	public UIEventListener.VoidDelegate onClickRecalibrate;
	#endregion

	#region PRIVATE
	/// <summary>
	/// Backing fields for the lazily resolved properties; each stays null until its property is
	/// first read.
	/// </summary>
	private GameObject btnPanel;
	private GameObject btnTap;
	private GameObject btnPause;
	private GameObject btnRestart;
	private GameObject btnMenu;
	private GameObject btnNext;
	private GameObject btnFacebook;
	private GameObject btnRecalibrate;
	
	private UILabel lblMeter;
	
	private UILabel _lblBestDistance;
	private UILabel _lblDistance;
	private UILabel _lblClearTime;
	private UILabel _lblCountDown;
	
	private GameObject _lblBalance;
	private GameObject _lblWasted;
	private GameObject _lblGameOver;
	private GameObject _lblCleared;
	
	private GameObject _panelCompleted;
	private GameObject _panelGameOver;
	
	private UISprite tapTimer;
	private GameObject _spTapRed;
	private GameObject _overlay;

	private GameObject _spTilt;
	private GameObject _spHold;

	private GameObject _sprBalanceMeter;

	private GameObject pausePanel;
	
	private GameObject gameOver;
	
	private GameObject tutPanel;
	
	/// <summary>
	/// Created empty and filled once by ImgStars; its Count, not a null check, decides whether the
	/// lookup has run.
	/// </summary>
	private List<GameObject> _imgStars = new List<GameObject>();
	#endregion
	
	#region CREATE
	/// <summary>
	/// The new modifier hides the inherited Create so callers get an InGameView without a cast.
	/// </summary>
	public static new InGameView Create() {
		return BasicView.Create<InGameView>(IN_GAME_PANEL);
	}
	
	/// <summary>
	/// Every button path must exist in the prefab by the time Awake runs, because each one is
	/// subscribed here rather than on first use.
	/// </summary>
	void Awake() {
		#region EVENTS
		UIEventListener.Get(GetChild(BTN_TAP)).onClick += OnClickTap;
		
		// Pause, resume, restart and menu all go through separate handlers, but the two menu
		// buttons share OnClickMenu.
		UIEventListener.Get(GetChild(BTN_PAUSE)).onClick += OnClickPause;
		UIEventListener.Get(GetChild(BTN_PAUSE_RESUME)).onClick += OnClickResumeGame;
		UIEventListener.Get(GetChild(BTN_PAUSE_RESTART)).onClick += OnClickRestartGame;
		UIEventListener.Get(GetChild(BTN_PAUSE_MENU)).onClick += OnClickMenu;
		
		// The game-over buttons reuse the pause panel's restart and menu handlers, so one
		// subscriber serves both screens.
		UIEventListener.Get(GetChild(BTN_GAMEOVER_RESTART)).onClick += OnClickRestartGame;
		UIEventListener.Get(GetChild(BTN_GAMEOVER_MENU)).onClick += OnClickMenu;
		UIEventListener.Get(GetChild(BTN_NEXT)).onClick += OnClickNext;
		UIEventListener.Get(GetChild(BTN_GAMEOVER_FACEBOOK)).onClick += OnClickFacebook;
		
		UIEventListener.Get(GetChild(BTN_RECALIBRATE)).onClick += OnClickRecalibrate;
		#endregion
	}
	#endregion
	
	#region EVENT HANDLERS
	/// <summary>
	/// Each handler checks its delegate for null before calling it, so clicks before a subscriber
	/// is attached are ignored without an exception.
	/// </summary>
	void OnClickTap(GameObject go) {
		if(onClickTap != null) {
			onClickTap (go);
		}
	}
	
	void OnClickPause(GameObject go) {
		if(onClickPause != null) {
			onClickPause (go);
		}
	}
	
	void OnClickResumeGame(GameObject go) {
		if(onClickResumeGame != null) {
			onClickResumeGame (go);
		}
	}
	
	void OnClickRestartGame(GameObject go) {
		if(onClickRestartGame != null) {
			onClickRestartGame (go);
		}
	}
	
	void OnClickMenu(GameObject go) {
		if(onClickMenu != null) {
			onClickMenu (go);
		}
	}
	
	void OnClickNext(GameObject go) {
		if(onClickNext != null) {
			onClickNext (go);
		}
	}

	void OnClickFacebook(GameObject go) {
		if(onClickFacebook != null) {
			onClickFacebook (go);
		}
	}

	void OnClickRecalibrate(GameObject go) {
		if(onClickRecalibrate != null) {
			onClickRecalibrate (go);
		}
	}
	#endregion

	/// <summary>
	/// All of these properties read the same way: the first read calls GetChild with the matching
	/// path constant and stores the result, and later reads return the stored object.
	/// </summary>
	public GameObject BtnPanel {
		get {
			if(btnPanel == null) {
				btnPanel = GetChild(BTN_PANEL);
			}
			return btnPanel;
		}
	}

	public GameObject BtnTap {
		get {
			if(btnTap == null) {
				btnTap = GetChild (BTN_TAP);
			}
			return btnTap;
		}
	}
	
	public GameObject BtnPause {
		get {
			if(btnPause == null) {
				btnPause = GetChild (BTN_PAUSE);
			}
			return btnPause;
		}
	}

	/// <summary>
	/// Returns the game-over panel's restart button, not the pause panel's.
	/// </summary>
	public GameObject BtnRestart {
		get {
			if(btnRestart == null) {
				btnRestart = GetChild(BTN_GAMEOVER_RESTART);
			}
			return btnRestart;
		}
	}

	public GameObject BtnMenu {
		get {
			if(btnMenu == null) {
				btnMenu = GetChild(BTN_GAMEOVER_MENU);
			}
			return btnMenu;
		}
	}

	public GameObject BtnNext {
		get {
			if(btnNext == null) {
				btnNext = GetChild(BTN_NEXT);
			}
			return btnNext;
		}
	}

	public GameObject BtnFacebook {
		get {
			if(btnFacebook == null) {
				btnFacebook = GetChild(BTN_GAMEOVER_FACEBOOK);
			}
			return btnFacebook;
		}
	}

	public GameObject BtnRecalibrate {
		get {
			if(btnRecalibrate == null) {
				btnRecalibrate = GetChild(BTN_RECALIBRATE);
			}
			return btnRecalibrate;
		}
	}

	/// <summary>
	/// The label properties fetch a component from the child node instead of returning the node
	/// itself, so the cached value is the UILabel.
	/// </summary>
	public UILabel LblMeter {
		get {
			if(lblMeter == null) {
				// If the node has no UILabel, GetComponent returns null and the lookup is repeated on
				// every access.
				lblMeter = GetChild(LBL_METER).GetComponent<UILabel>();
			}
			return lblMeter;
		}
	}

	public UILabel LblBestDistance {
		get {
			if(_lblBestDistance == null) {
				_lblBestDistance = GetChild(LBL_BESTDISTANCE).GetComponent<UILabel>();
			}
			return _lblBestDistance;
		}
	}

	public UILabel LblCurrDistance {
		get {
			if(_lblDistance == null) {
				_lblDistance = GetChild (LBL_CURDISTANCE).GetComponent<UILabel>();
			}
			return _lblDistance;
		}
	}

	public UILabel LblClearTime {
		get {
			if(_lblClearTime == null) {
				_lblClearTime = GetChild (LBL_CLEARTIME).GetComponent<UILabel>();
			}
			return _lblClearTime;
		}
	}

	public UILabel LblCountDown {
		get {
			if(_lblCountDown == null) {
				_lblCountDown = GetChild (LBL_COUNTDOWN).GetComponent<UILabel>();
			}
			return _lblCountDown;
		}
	}

	public GameObject LblBalance {
		get {
			if(_lblBalance == null) {
				_lblBalance = GetChild (LBL_BALANCE);
			}
			return _lblBalance;
		}
	}

	public GameObject LblWasted {
		get {
			if(_lblWasted == null) {
				_lblWasted = GetChild (LBL_WASTED);
			}
			return _lblWasted;
		}
	}

	public GameObject LblGameOver {
		get {
			if(_lblGameOver == null) {
				_lblGameOver = GetChild(LBL_GAMEOVER);
			}
			return _lblGameOver;
		}
	}

	public GameObject LblCleared {
		get {
			if(_lblCleared == null) {
				_lblCleared = GetChild(LBL_CLEARED);
			}
			return _lblCleared;
		}
	}

	public GameObject PanelCompleted {
		get {
			if(_panelCompleted == null) {
				_panelCompleted = GetChild(PANEL_COMPLETED);
			}
			return _panelCompleted;
		}
	}

	public GameObject PanelGameOver {
		get {
			if(_panelGameOver == null) {
				_panelGameOver = GetChild(PANEL_GAMEOVER);
			}
			return _panelGameOver;
		}
	}

	/// <summary>
	/// Returns the UISprite on the TapTimer node inside the tap button, and caches it the same way
	/// as the labels.
	/// </summary>
	public UISprite TapTimer {
		get {
			if(tapTimer == null) {
				tapTimer = GetChild (TAP_TIMER).GetComponent<UISprite>();
			}
			return tapTimer;
		}
	}

	public GameObject SpTapRed {
		get {
			if(_spTapRed == null) {
				_spTapRed = GetChild(SP_TAP_RED);
			}
			return _spTapRed;
		}
	}

	public GameObject Overlay {
		get {
			if(_overlay == null) {
				_overlay = GetChild(OVERLAY);
			}
			return _overlay;
		}
	}

	public GameObject SpTilt {
		get {
			if(_spTilt == null) {
				_spTilt = GetChild (SP_TILT);
			}
			return _spTilt;
		}
	}

	public GameObject SpHold {
		get {
			if(_spHold == null) {
				_spHold = GetChild (SP_HOLD);
			}
			return _spHold;
		}
	}

	public GameObject SprBalanceMeter {
		get {
			if(_sprBalanceMeter == null) {
				_sprBalanceMeter = GetChild (SPR_BALANCE_METER);
			}
			return _sprBalanceMeter;
		}
	}

	/// <summary>
	/// The list is filled on the first read and is never refilled after that, because Add raises
	/// Count even when GetChild returns null.
	/// </summary>
	public List<GameObject> ImgStars {
		get {
			if(_imgStars.Count == 0)
			{
				// i runs 1, 2, 3, giving paths ending in "Stars1", "Stars2" and "Stars3", so the
				// list always holds three entries in that order.
				for (int i = 1; i < 4; i++) {
					_imgStars.Add (GetChild(IMG_STAR + i.ToString()));
				}
			}
			return _imgStars;
		}
	}
	
	public GameObject PausePanel {
		get {
			if(pausePanel == null) {
				pausePanel = GetChild (PAUSE_PANEL);
			}
			return pausePanel;
		}
	}
	
	/// <summary>
	/// The backing field is named gameOver, but it holds the outer GameOverPanel, which contains
	/// both the Completed and GameOver sub-panels.
	/// </summary>
	public GameObject GameOverPanel {
		get {
			if(gameOver == null) {
				gameOver = GetChild (GAME_OVER_PANEL);
			}
			return gameOver;
		}
	}
	
	/// <summary>
	/// Holds the parent of SpTilt and SpHold, and is cached separately from those two sprite
	/// properties.
	/// </summary>
	public GameObject TutorialPanel {
		get {
			if(tutPanel == null) {
				tutPanel = GetChild (TUT_PANEL);
			}
			return tutPanel;
		}
	}
}
