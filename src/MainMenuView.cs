/*
 * Connects the main menu prefab's buttons, labels and panels to a controller that decides what
 * they do. Awake looks up each button through a cached property and subscribes a private handler
 * to its UIEventListener click event. Each handler passes the clicked GameObject on to the
 * matching public delegate, but only when one has been assigned. The properties find their child
 * objects by hierarchy path on first use and keep the result in a private field, so the controller
 * can update labels or show panels without searching again.
 */
using UnityEngine;

public class MainMenuView : BasicView
{
	/// <summary>
	/// The prefab path handed to BasicView.Create; renaming or moving the prefab means changing
	/// this value.
	/// </summary>
	private const string MAIN_MENU_PANEL = "Prefabs/GUI_v2/MainMenuPanel_v2";

	/// <summary>
	/// Every path below is relative to the panel root and is resolved by GetChild, so any change to
	/// the prefab hierarchy must be mirrored here.
	/// </summary>
	private const string BTN_PLAY 		= "CenterAnchor/BtnStoryMode";
	private const string SP_PLAY_GLOW 	= "CenterAnchor/BtnStoryMode/SPGLow";
	private const string BTN_EDIT_DONE 	= "CenterAnchor/CustomizePanel/BtnDone";
	private const string BTN_FB 		= "TopLeftAnchor/BtnFacebook";
	private const string BTN_GC 		= "TopLeftAnchor/BtnGameCenter";
	private const string BTN_CHAR 		= "BottomLeft/BtnCharacterSelect";
	private const string BTN_SETTINGS 	= "TopLeftAnchor/BtnSettings";
	private const string BTN_MUSIC		= "TopLeftAnchor/BtnMusic";

	private const string BTN_BGM		= "TopLeftAnchor/BtnVolume";
	private const string BTN_HD			= "TopLeftAnchor/BtnHD";

	private const string BTN_CREDITS 	= "TopLeftAnchor/BtnCredits";
	/// <summary>
	/// Back, description, name and unlock label are only looked up under Character1; the other
	/// character entries have no such paths here.
	/// </summary>
	private const string BTN_BACK 		= "CenterAnchor/CharacterScrollView/Character1/BtnBack";
	private const string CREDITS_PANEL 	= "CenterAnchor/CreditsPanel";
	private const string LBL_CREDITS	= "CenterAnchor/CreditsPanel/CreditsScrollView/LblCredits";
	private const string BTN_CLOSE		= "CenterAnchor/CreditsPanel/BtnClose";

	private const string LBL_TOTAL_DISTANCE = "TopRightAnchor/Distance/LblDistance";
	private const string SCROLLVIEW_CHARACTER = "CenterAnchor/CharacterScrollView";
	private const string CHAR_1 		= "CenterAnchor/CharacterScrollView/Character1";
	private const string CHAR_2 		= "CenterAnchor/CharacterScrollView/Character2";
	private const string CHAR_3 		= "CenterAnchor/CharacterScrollView/Character3";
	private const string CHAR_4 		= "CenterAnchor/CharacterScrollView/Character4";

	private const string BTN_CUSTOMIZE	= "TopLeftAnchor/BtnCustomize";
	private const string CUSTOMIZE_PANEL= "CenterAnchor/CustomizePanel";
	
	private const string BTN_HEAD_RIGHT = "CenterAnchor/CustomizePanel/CustomizeHead/BtnNext";
	private const string BTN_HEAD_LEFT 	= "CenterAnchor/CustomizePanel/CustomizeHead/BtnPrevious";
	private const string BTN_BODY_RIGHT = "CenterAnchor/CustomizePanel/CustomizeBody/BtnNext";
	private const string BTN_BODY_LEFT 	= "CenterAnchor/CustomizePanel/CustomizeBody/BtnPrevious";
	private const string BTN_TORSO_RIGHT= "CenterAnchor/CustomizePanel/CustomizeTorso/BtnNext";
	private const string BTN_TORSO_LEFT = "CenterAnchor/CustomizePanel/CustomizeTorso/BtnPrevious";

	private const string LBL_LIFE_COUNT = "CenterAnchor/BtnStoryMode/LblHeartCount";
	private const string LBL_REGEN_TIMER = "CenterAnchor/BtnStoryMode/LblRegenTimer";
	private const string SP_HEART = "CenterAnchor/BtnStoryMode/SPHeart";
	private const string DISTANCE_PANEL = "TopRightAnchor/Distance";
	private const string LBL_DESC = "CenterAnchor/CharacterScrollView/Character1/LblDescription";
	private const string LBL_NAME = "CenterAnchor/CharacterScrollView/Character1/LblName";
	private const string LBL_UNLOCK = "CenterAnchor/CharacterScrollView/Character1/LblUnlockDescription";

	/// <summary>
	/// The controller assigns these; a delegate left null means that click is ignored, because
	/// every private handler checks for null first.
	/// </summary>
	public UIEventListener.VoidDelegate onClickPlay;
	public UIEventListener.VoidDelegate onClickEndless;
	public UIEventListener.VoidDelegate onClickCustomize;
	public UIEventListener.VoidDelegate onClickDone;
	public UIEventListener.VoidDelegate onClickModify;
	public UIEventListener.VoidDelegate onClickSettings;

	public UIEventListener.VoidDelegate onClickMusic;
	public UIEventListener.VoidDelegate onClickVolume;
	public UIEventListener.VoidDelegate onClickHD;

	public UIEventListener.VoidDelegate onClickFacebook;
	public UIEventListener.VoidDelegate onClickCharacterSelect;
	public UIEventListener.VoidDelegate onClickShop;
	public UIEventListener.VoidDelegate onClickBack;
	public UIEventListener.VoidDelegate onClickGameCenter;
	public UIEventListener.VoidDelegate onClickCredits;
	public UIEventListener.VoidDelegate onClickClose;

	/// <summary>
	/// Cache fields, each filled by its property on first access rather than in Awake or the
	/// constructor.
	/// </summary>
	private GameObject charScrollView;
	private GameObject customizePanel;
	private GameObject distancePanel;
	private GameObject btnPlay;
	private GameObject btnCustomize;
	/// <summary>
	/// These three are stored as UISprite so callers can reach the sprite component directly; Awake
	/// subscribes to their gameObject instead.
	/// </summary>
	private UISprite btnMusic;
	private UISprite btnbgm;
	private UISprite btnhd;
	private GameObject btnCredits;
	private GameObject btnFb;
	private GameObject btnSettings;
	private GameObject btnGameCenter;
	private GameObject btnCharacterSelect;

	private GameObject btnBack;
	private GameObject btnChar1;
	private GameObject btnChar2;
	private GameObject btnChar3;
	private GameObject btnChar4;

	private GameObject creditsPanel;
	private GameObject btnClose;
	private GameObject lblCredits;
	private UILabel lblDistance;

	private GameObject _spHeart;
	private GameObject _spPlayGlow;
	private UILabel _lblLifeCount;
	private UILabel _lblRegenTimer;

	private UILabel _lblDesc;
	private UILabel _lblName;
	private UILabel _lblUnlockDesc;

	public MainMenuView(){}

	/// <summary>
	/// Builds the view from the MAIN_MENU_PANEL prefab path through the base class's generic
	/// factory.
	/// </summary>
	public static MainMenuView Create()
	{
		return BasicView.Create<MainMenuView>(MAIN_MENU_PANEL);
	}

	/// <summary>
	/// Unity calls Awake once when the component wakes, so each subscription below is made once per
	/// instance; reading the properties here also fills most of the caches at startup.
	/// </summary>
	void Awake ()
	{
		UIEventListener.Get(BtnPlay).onClick += OnClickPlay;
		UIEventListener.Get(BtnCustomize).onClick += OnClickCustomize;
		UIEventListener.Get(BtnCredits).onClick += OnClickCredits;
		UIEventListener.Get(BtnBack).onClick += OnClickBack;
		// UIEventListener.Get takes a GameObject, so the cached sprite's gameObject is passed
		// rather than the sprite itself.
		UIEventListener.Get(BtnMusic.gameObject).onClick += OnClickMusic;
		UIEventListener.Get(BtnBGM.gameObject).onClick += OnClickVolume;
		UIEventListener.Get(BtnHD.gameObject).onClick += OnClickHD;
		UIEventListener.Get(BtnFacebook).onClick += OnClickFacebook;
		UIEventListener.Get(BtnSettings).onClick += OnClickSettings;
		UIEventListener.Get(BtnCharacterSelect).onClick += OnClickCharacterSelect;
		UIEventListener.Get(BtnGameCenter).onClick += OnClickGameCenter;
		UIEventListener.Get(BtnClose).onClick += OnClickClose;
		// The Done button has no property or cache; it is resolved through GetChild here and used
		// only for this subscription.
		UIEventListener.Get(GetChild(BTN_EDIT_DONE)).onClick += OnClickDone;

		// All six arrow buttons share one handler and one delegate, so the subscriber has to tell
		// head, body and torso, next or previous, apart from the GameObject it receives.
		UIEventListener.Get(GetChild(BTN_HEAD_RIGHT)).onClick 	+= OnClickModifyButtons;
		UIEventListener.Get(GetChild(BTN_HEAD_LEFT)).onClick 	+= OnClickModifyButtons;
		UIEventListener.Get(GetChild(BTN_BODY_RIGHT)).onClick 	+= OnClickModifyButtons;
		UIEventListener.Get(GetChild(BTN_BODY_LEFT)).onClick 	+= OnClickModifyButtons;
		UIEventListener.Get(GetChild(BTN_TORSO_RIGHT)).onClick 	+= OnClickModifyButtons;
		UIEventListener.Get(GetChild(BTN_TORSO_LEFT)).onClick 	+= OnClickModifyButtons;
	}

	/// <summary>
	/// Each handler follows the same pattern: the null check is needed because invoking an
	/// unassigned delegate throws a NullReferenceException.
	/// </summary>
	void OnClickPlay(GameObject go)
	{
		if(onClickPlay != null)
			onClickPlay(go);
	}

	void OnClickCustomize(GameObject go)
	{
		if(onClickCustomize != null)
			onClickCustomize(go);
	}

	void OnClickDone(GameObject go)
	{
		if(onClickDone != null)
			onClickDone(go);
	}

	/// <summary>
	/// Forwards to onClickModify for any of the six customize arrows.
	/// </summary>
	void OnClickModifyButtons(GameObject go)
	{
		if(onClickModify != null)
			onClickModify(go);
	}

	void OnClickSettings(GameObject go)
	{
		if(onClickSettings != null)
			onClickSettings(go);
	}

	void OnClickMusic(GameObject go)
	{
		if(onClickMusic != null)
			onClickMusic(go);
	}

	void OnClickVolume(GameObject go)
	{
		if(onClickVolume != null)
			onClickVolume(go);
	}

	void OnClickFacebook(GameObject go)
	{
		if(onClickFacebook != null)
			onClickFacebook(go);
	}

	void OnClickCharacterSelect(GameObject go)
	{
		if(onClickCharacterSelect != null)
			onClickCharacterSelect(go);
	}

	void OnClickBack(GameObject go)
	{
		if(onClickBack != null)
			onClickBack(go);
	}

	void OnClickGameCenter(GameObject go)
	{
		if(onClickGameCenter != null)
			onClickGameCenter(go);
	}
	
	void OnClickCredits(GameObject go)
	{
		if(onClickCredits != null)
			onClickCredits(go);
	}

	void OnClickClose(GameObject go)
	{
		if(onClickClose != null)
			onClickClose(go);
	}

	void OnClickHD(GameObject go)
	{
		if (onClickHD != null)
			onClickHD (go);
	}

	/// <summary>
	/// Lazy lookup: GetChild runs only while the field compares equal to null, which in Unity
	/// includes a destroyed object, so a destroyed child is searched for again.
	/// </summary>
	public  GameObject CharacterScrollView { 
		get 
		{
			if(charScrollView == null)
				charScrollView = GetChild(SCROLLVIEW_CHARACTER);
			return charScrollView; 
		}
	}

	public  GameObject CustomizePanel { 
		get 
		{
			if(customizePanel == null)
				customizePanel = GetChild(CUSTOMIZE_PANEL);
			return customizePanel; 
		}
	}

	public GameObject DistancePanel {
		get{ 
			if(distancePanel == null)
				distancePanel = GetChild(DISTANCE_PANEL);
			return distancePanel;
		}
	}

	public  GameObject BtnPlay { 
		get 
		{
			if(btnPlay == null)
				btnPlay = GetChild(BTN_PLAY);
			return btnPlay; 
		}
	}

	public  GameObject BtnCustomize { 
		get 
		{
			if(btnCustomize == null)
				btnCustomize = GetChild(BTN_CUSTOMIZE);
			return btnCustomize; 
		}
	}

	/// <summary>
	/// The lookup chains GetComponent onto GetChild, so the object at BTN_MUSIC must carry a
	/// UISprite for this to return one.
	/// </summary>
	public  UISprite BtnMusic { 
		get 
		{
			if(btnMusic == null)
				btnMusic = GetChild(BTN_MUSIC).GetComponent<UISprite>();
			return btnMusic; 
		}
	}

	public  UISprite BtnBGM { 
		get 
		{
			if(btnbgm == null)
				btnbgm = GetChild(BTN_BGM).GetComponent<UISprite>();
			return btnbgm; 
		}
	}

	public  UISprite BtnHD { 
		get 
		{
			if(btnhd == null)
				btnhd = GetChild(BTN_HD).GetComponent<UISprite>();
			return btnhd; 
		}
	}

	public  GameObject BtnCredits { 
		get 
		{
			if(btnCredits == null)
				btnCredits = GetChild(BTN_CREDITS);
			return btnCredits; 
		}
	}

	public  GameObject BtnFacebook { 
		get 
		{
			if(btnFb == null)
				btnFb = GetChild(BTN_FB);
			return btnFb; 
		}
	}

	public  GameObject BtnSettings { 
		get 
		{
			if(btnSettings == null)
				btnSettings = GetChild(BTN_SETTINGS);
			return btnSettings; 
		}
	}

	public  GameObject BtnGameCenter { 
		get 
		{
			if(btnGameCenter == null)
				btnGameCenter = GetChild(BTN_GC);
			return btnGameCenter; 
		}
	}

	public  GameObject BtnCharacterSelect { 
		get 
		{
			if(btnCharacterSelect == null)
				btnCharacterSelect = GetChild(BTN_CHAR);
			return btnCharacterSelect; 
		}
	}

	/// <summary>
	/// Points at the button under Character1 only, which is the one Awake wires to OnClickBack.
	/// </summary>
	public  GameObject BtnBack { 
		get 
		{
			if(btnBack == null)
				btnBack = GetChild(BTN_BACK);
			return btnBack; 
		}
	}

	/// <summary>
	/// Awake registers no click handler for the four character entries; they are exposed for
	/// callers to use.
	/// </summary>
	public  GameObject BtnChar1 { 
		get 
		{
			if(btnChar1 == null)
				btnChar1 = GetChild(CHAR_1);
			return btnChar1; 
		}
	}

	public  GameObject BtnChar2 { 
		get 
		{
			if(btnChar2 == null)
				btnChar2 = GetChild(CHAR_2);
			return btnChar2; 
		}
	}

	public  GameObject BtnChar3 { 
		get 
		{
			if(btnChar3 == null)
				btnChar3 = GetChild(CHAR_3);
			return btnChar3; 
		}
	}

	public  GameObject BtnChar4 { 
		get 
		{
			if(btnChar4 == null)
				btnChar4 = GetChild(CHAR_4);
			return btnChar4; 
		}
	}

	public  GameObject CreditsPanel { 
		get 
		{
			if(creditsPanel == null)
				creditsPanel = GetChild(CREDITS_PANEL);
			return creditsPanel; 
		}
	}

	public  GameObject BtnClose { 
		get 
		{
			if(btnClose == null)
				btnClose = GetChild(BTN_CLOSE);
			return btnClose; 
		}
	}

	public  GameObject LblCredits { 
		get 
		{
			if(lblCredits == null)
				lblCredits = GetChild(LBL_CREDITS);
			return lblCredits; 
		}
	}

	/// <summary>
	/// Reads the UILabel component on the distance label object; the panel that holds it is exposed
	/// separately as DistancePanel.
	/// </summary>
	public  UILabel LblTotalDistance { 
		get 
		{
			if(lblDistance == null)
				lblDistance = GetChild(LBL_TOTAL_DISTANCE).GetComponent<UILabel>();
			return lblDistance; 
		}
	}

	public GameObject SPHeart
	{
		get {
			if(_spHeart == null)
				_spHeart = GetChild(SP_HEART);
			return _spHeart;
		}
	}

	public GameObject SPPlayGlow
	{
		get {
			if(_spPlayGlow == null)
				_spPlayGlow = GetChild(SP_PLAY_GLOW);
			return _spPlayGlow;
		}
	}

	public UILabel LblLifeCount
	{
		get{
			if(_lblLifeCount == null)
				_lblLifeCount = GetChild(LBL_LIFE_COUNT).GetComponent<UILabel>();
			return _lblLifeCount;
		}
	}

	public UILabel LblRegenTimer
	{
		get{
			if(_lblRegenTimer == null)
				_lblRegenTimer = GetChild(LBL_REGEN_TIMER).GetComponent<UILabel>();
			return _lblRegenTimer;
		}
	}

	/// <summary>
	/// Like LblName and LblUnlockDesc, this resolves only the label under Character1.
	/// </summary>
	public UILabel LblDescription
	{
		get{
			if (_lblDesc == null)
				_lblDesc = GetChild(LBL_DESC).GetComponent<UILabel>();
			return _lblDesc;
		}
	}

	public UILabel LblName
	{
		get{
			if (_lblName == null)
				_lblName = GetChild(LBL_NAME).GetComponent<UILabel>();
			return _lblName;
		}
	}

	public UILabel LblUnlockDesc
	{
		get{
			if (_lblUnlockDesc == null)
				_lblUnlockDesc = GetChild(LBL_UNLOCK).GetComponent<UILabel>();
			return _lblUnlockDesc;
		}
	}
}
