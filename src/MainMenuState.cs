/*
 * Drives the main menu screen. On start it builds the view and positions the camera; half a second
 * later it picks up the game singletons, restores the saved audio and HD settings, and slides the
 * menu buttons in. View button events are routed to handlers that toggle the settings drawer, open
 * credits, switch to character selection or customizing, and start a run that costs one life.
 * Shared flags (toggleSettings, isCustomizing, isReadyCustomize) gate which actions are accepted.
 * The hard-coded local x and y targets in the in and out animations must stay consistent with each
 * other.
 */
using UnityEngine;
using System.Collections;

public class MainMenuState : BasicGameState
{
	/// <summary>
	/// Set in Awake to the most recently awakened component of this type, giving other code a
	/// static handle to this state.
	/// </summary>
	public static MainMenuState instance;
	
	private Game _game;
	private TransitionManager _transition;
	private MainMenuView _mainMenuView;
	
	/// <summary>
	/// Filled by PosCamera and reused as the return target when customizing or character selection
	/// ends. It is the zero vector until that coroutine has run.
	/// </summary>
	private Vector3 cameraRotation;
	private Vector3 cameraPos;

	private Characters _characters;
	private GameManager _gManager;
	private CharacterLife _charLife;
	private DataController _dController;
	private static_audiomanager _audioManager;

	private Apparel item;
	
	/// <summary>
	/// True while the settings drawer (music, BGM, HD, credits buttons) is open. It is read by
	/// DisableSettingButtons to decide whether to hide them.
	/// </summary>
	private bool toggleSettings;
	/// <summary>
	/// Set 0.2 s after entering customize or leaving character select by DelayCustomize, and
	/// cleared on Back and Done. Customize(Transform) does nothing while it is false.
	/// </summary>
	private bool isReadyCustomize;

	/// <summary>
	/// Starts true, so OnClickCustomize is rejected until AnimateMainMenuIn or TweenCharButtonsIn
	/// sets it false.
	/// </summary>
	public bool isCustomizing = true;
	private float yScale = 2.43f;
	private Vector3 colliderSize = new Vector3(3.19f,2.43f,0.95f);

	void Awake(){
		instance = this;
	}
	
	/// <summary>
	/// Order matters: view must exist before Init casts it into _mainMenuView, and AddGUIListeners
	/// needs _mainMenuView to be set.
	/// </summary>
	public override void OnStart()
	{
		view = MainMenuView.Create();
		Init();

		PopupManager.instance.close = false;

		AddGUIListeners();
		
		base.OnStart();
	}
	
	/// <summary>
	/// Runs every frame and rewrites the life labels. Regen timer text comes from CharacterLife,
	/// and "FULL" is shown when totalRegenTime is zero.
	/// </summary>
	public override void OnUpdate()
	{
		base.OnUpdate();
		if(PopupManager.instance.close){
			PopupManager.instance.close = false;
		}

		// _charLife stays null until InitInstance runs half a second after start, so early frames
		// skip the label update.
		if(_charLife == null){
			return;
		}

		if(_charLife.totalRegenTime!=0){
			_mainMenuView.LblRegenTimer.text = _charLife.ComputeTimer(_charLife.totalRegenTime);
			_mainMenuView.LblLifeCount.text = _charLife.currentLifeCount.ToString();
		}
		else{
			_mainMenuView.LblRegenTimer.text = "FULL";
			_mainMenuView.LblLifeCount.text = _charLife.currentLifeCount.ToString();
		}
	}
	
	public override void OnEnd()
	{
		RemoveGUIListeners();
		
		base.OnEnd();
	}

	/// <summary>
	/// Waits one fixed-update step before placing the main camera, then stores the rotation and
	/// position for later camera tweens back to this view.
	/// </summary>
	IEnumerator PosCamera(){
		yield return new WaitForFixedUpdate();
		cameraRotation = new Vector3(-1.45f, 19.23f, 8f);
		cameraPos = new Vector3(-0.42f, 1.67f, -1.05f);
		Camera.main.gameObject.transform.localPosition = cameraPos;
		Camera.main.gameObject.transform.localRotation = Quaternion.Euler(cameraRotation);
	}

	/// <summary>
	/// Sets up references, starts the camera and delayed-instance coroutines, and registers every
	/// animated view object with iTween. The customize panel starts hidden.
	/// </summary>
	private void Init(){
		_dController = DataController.instance;
		StartCoroutine(PosCamera());
		_mainMenuView = view as MainMenuView;
		_audioManager = static_audiomanager.getInstance;

		// Player 0 is marked unlocked and saved on every menu start.
		PlayerData tmpPlayer = _dController.GetPlayer (0);
		tmpPlayer.IsLocked = false;
		tmpPlayer.Save ();
		
		StartCoroutine(InitInstance());
		iTween.Init(_mainMenuView.BtnPlay);
		iTween.Init(_mainMenuView.BtnCustomize);
		iTween.Init(_mainMenuView.BtnMusic.gameObject);
		iTween.Init(_mainMenuView.BtnBGM.gameObject);
		iTween.Init(_mainMenuView.BtnHD.gameObject);
		iTween.Init(_mainMenuView.BtnCredits);
		iTween.Init(_mainMenuView.BtnFacebook);
		iTween.Init(_mainMenuView.BtnSettings);
		iTween.Init(_mainMenuView.BtnGameCenter);
		iTween.Init(_mainMenuView.BtnCharacterSelect);
		iTween.Init(_mainMenuView.BtnBack);
		iTween.Init(_mainMenuView.BtnChar1);
		iTween.Init(_mainMenuView.BtnChar2);
		iTween.Init(_mainMenuView.BtnChar3);
		iTween.Init(_mainMenuView.BtnChar4);
		iTween.Init(_mainMenuView.CreditsPanel);
		iTween.Init(_mainMenuView.BtnClose);
		iTween.Init(_mainMenuView.LblCredits);
		iTween.Init(_mainMenuView.LblTotalDistance.gameObject);
		
		_mainMenuView.CustomizePanel.SetActive(false);
	}
	
	/// <summary>
	/// After 0.5 s, pulls the shared singletons, then shows lives and total distance, applies saved
	/// settings, animates the menu in and fills the selected character's labels. Until this runs,
	/// those singleton fields are null.
	/// </summary>
	IEnumerator InitInstance(){
		
		yield return new WaitForSeconds(0.5f);
		_game = MonoSingleton<Game>.instance;
		_gManager = GameManager.instance;
		_charLife = CharacterLife.instance;
		_transition = TransitionManager.instance;
		_characters = Characters.persistentInstance;
		_audioManager = static_audiomanager.getInstance;
		
		_mainMenuView.LblLifeCount.text = _charLife.currentLifeCount.ToString();
		
		LoadSettingsData();
		StartCoroutine(AnimateMainMenuIn(0.5f));
		
		// The {0:0} format rounds the distance to a whole number, so 1234.6 shows as "1235m".
		_mainMenuView.LblTotalDistance.text = string.Format("{0:0}m",_dController.TotalDistance);
		SetCharacterInfo(_gManager.selectedCharIndex);
	}
	
	/// <summary>
	/// Starts background music and city ambience at volume 0 and fades each up to its configured
	/// volume through the audio manager's InterpolateVolume. It then applies the three saved
	/// toggles, and BGMSetting may stop both tracks again when BGM is off.
	/// </summary>
	private void LoadSettingsData(){
		AudioSource bgm = _audioManager.play_bgm("Audio/BGM/bgm_v2");
		
		if(bgm)
		{
			bgm.volume = 0f;
			StartCoroutine(static_audiomanager.getInstance.InterpolateVolume(bgm, _audioManager.bgm_volume));
		}
		
		AudioSource ambiant = _audioManager.play_ambiant("Audio/BGM/city", transform.position);		
		if(ambiant)
		{
			ambiant.volume = 0f;
			StartCoroutine(static_audiomanager.getInstance.InterpolateVolume(ambiant, _audioManager.ambiant_volume));
		}
		
		MusicSetting();
		BGMSetting();
		HDSetting();
	}
	
	/// <summary>
	/// The Music button and its MusicOn setting drive the audio manager's SFX flag, not the
	/// background track. The sprite name mirrors the state.
	/// </summary>
	private void MusicSetting(){
		if(_dController.settingsData.MusicOn){
			_mainMenuView.BtnMusic.spriteName = "btn_music";
			_audioManager.setSFX(true);
		}
		else
		{
			_mainMenuView.BtnMusic.spriteName = "btn_music_off";
			_audioManager.setSFX(false);
		}
	}
	
	/// <summary>
	/// When on, the BGM flag is set before resuming music and ambience. When off, both tracks are
	/// stopped before the flag is cleared.
	/// </summary>
	private void BGMSetting(){
		if(_dController.settingsData.BgmOn){
			_audioManager.setBGM(true);
			_mainMenuView.BtnBGM.spriteName = "btn_sound";
			_audioManager.resume_bgm();
			_audioManager.resume_ambiant();
		}
		else
		{
			_mainMenuView.BtnBGM.spriteName = "btn_sound_off";
			_audioManager.stop_bgm();
			_audioManager.stop_ambiant();
			
			_audioManager.setBGM(false);
		}
	}
	
	private void HDSetting(){
		if(_dController.settingsData.HDOn){
			_mainMenuView.BtnHD.spriteName = "btn_HD";
		}
		else
		{
			_mainMenuView.BtnHD.spriteName = "btn_HD_off";
		}
	}
	
	/// <summary>
	/// Each subscription here has a matching removal in RemoveGUIListeners, so the two lists must
	/// be edited together.
	/// </summary>
	private void AddGUIListeners()
	{
		_mainMenuView.onClickPlay += OnClickPlay;
		_mainMenuView.onClickBack += OnClickBack;
		_mainMenuView.onClickMusic += OnClickMusic;
		_mainMenuView.onClickVolume += OnClickBGM;
		_mainMenuView.onClickModify += OnClickModify;
		_mainMenuView.onClickCredits += OnClickCredits;
		_mainMenuView.onClickDone += OnClickDoneEditing;
		_mainMenuView.onClickFacebook += OnClickFacebook;
		_mainMenuView.onClickSettings += OnClickSettings;
		_mainMenuView.onClickGameCenter += OnClickGameCenter;
		_mainMenuView.onClickHD += OnClickHD;
		_mainMenuView.onClickCharacterSelect += OnClickCharacterSelect;
		_mainMenuView.onClickClose += OnClickClose;
	}
	
	/// <summary>
	/// Removing a handler that is not subscribed is a no-op for C# events, so calling this after
	/// OnClickPlay already detached Play is harmless.
	/// </summary>
	private void RemoveGUIListeners()
	{
		_mainMenuView.onClickPlay -= OnClickPlay;
		_mainMenuView.onClickBack -= OnClickBack;
		_mainMenuView.onClickMusic -= OnClickMusic;
		_mainMenuView.onClickVolume -= OnClickBGM;
		_mainMenuView.onClickModify -= OnClickModify;
		_mainMenuView.onClickCredits -= OnClickCredits;
		_mainMenuView.onClickDone -= OnClickDoneEditing;
		_mainMenuView.onClickFacebook -= OnClickFacebook;
		_mainMenuView.onClickSettings -= OnClickSettings;
		_mainMenuView.onClickCharacterSelect -= OnClickCharacterSelect;
		_mainMenuView.onClickGameCenter -= OnClickGameCenter;
		_mainMenuView.onClickHD -= OnClickHD;
		_mainMenuView.onClickClose -= OnClickClose;
	}
	
	private void OnClickPlay(GameObject go){
		
		// With zero lives, a popup is shown and the Play handler stays attached so the player can
		// try again.
		if(_gManager.GetLifeCount() == 0)
		{
			PopupManager.instance.ShowOkPopUp(PopUpType.Ok, null);
			return;
		}
		
		// Play is detached at the tap, so a second tap before the animation starts is ignored.
		_mainMenuView.onClickPlay -= OnClickPlay;
		StartCoroutine(OnClickPlayAnimation());
	}
	
	/// <summary>
	/// Play sequence, about 0.5 s in total: wait 0.1 s, click sound and glow, detach all buttons,
	/// scale the heart to 3x over 0.3 s, fade it after 0.15 s, take one life, then after 0.25 s
	/// load the slots scene.
	/// </summary>
	public IEnumerator OnClickPlayAnimation(){
		yield return new WaitForSeconds(0.1f);
		_audioManager.play_sfx("Audio/SFX/click", transform.position);
		_mainMenuView.SPPlayGlow.SetActive(true);
		RemoveGUIListeners();
		
		// The ignoretimescale option lets iTween run the tween even if Time.timeScale is changed.
		iTween.ScaleTo(_mainMenuView.SPHeart, iTween.Hash("scale",new Vector3(3f,3f,3f),"time",0.3f,"islocal",true,"easetype",iTween.EaseType.easeOutQuad,"ignoretimescale",true));
		yield return new WaitForSeconds(0.15f);
		TweenAlpha.Begin(_mainMenuView.SPHeart, 0.2f, 0f);
		_charLife.UpdateLifeCount(-1);
		yield return new WaitForSeconds(0.25f);
		_transition.LoadScene(SceneType.SLOTS, GameStateType.SLOTS, 1f, 1f);
	}
	
	/// <summary>
	/// Accepted only when the character is on its base transform and not already customizing. It
	/// shows the customize panel, hides back and audio buttons, sends character buttons and the
	/// menu out, and moves the camera in.
	/// </summary>
	public void OnClickCustomize(){
		if(!_characters.onBaseTransform){
			return;
		}
		
		if(isCustomizing){
			return;
		}
		_audioManager.play_sfx("Audio/SFX/click", transform.position);
		isCustomizing = true;
		Debug.Log("OnClickCustomize:");
		_mainMenuView.CustomizePanel.SetActive(true);
		_mainMenuView.BtnBack.SetActive(false);
		_mainMenuView.BtnMusic.gameObject.SetActive(false);
		_mainMenuView.BtnBGM.gameObject.SetActive(false);
		TweenCharButtonsOut(iTween.EaseType.easeOutCubic);
		StartCoroutine(AnimateMainMenuOut(0f));
		Debug.Log("customize");
		Vector3 moveTo = new Vector3(-0.87f, 1.14f, -1.85f);
		iTween.MoveTo(Camera.main.gameObject,iTween.Hash("position", moveTo, "time", 1, "islocal", true, "ignoretimescale", true));
		// Customize(Transform) becomes usable only after this 0.2 s delay sets isReadyCustomize.
		StartCoroutine(DelayCustomize());
	}

	/// <summary>
	/// Leaves customize mode: clears both customize flags, returns the camera to the stored menu
	/// position, animates the menu back in, and swaps away from the active character if it is
	/// locked.
	/// </summary>
	void OnClickDoneEditing(GameObject go){
		_audioManager.play_sfx("Audio/SFX/click", transform.position);
		isCustomizing = false;
		isReadyCustomize = false;
		Debug.Log("OnClickDoneEditing"+ cameraPos);
		_mainMenuView.CustomizePanel.SetActive(false);
		
		iTween.MoveTo(Camera.main.gameObject,iTween.Hash("position", cameraPos, "time", 1, "islocal", true, "ignoretimescale", true));
		if(!isCustomizing){
			StartCoroutine(AnimateMainMenuIn(0.1f));
		}
		ResetCharacterIfLocked();
	}
	
	/// <summary>
	/// The button's parent name selects the part (Head, Body, Torso), and a button name containing
	/// "Next" steps the color forward; any other name steps it back. The new index from
	/// Apparel.currentIndex is written into the active character's costume and saved.
	/// </summary>
	void OnClickModify(GameObject go){
		_audioManager.play_sfx("Audio/SFX/click", transform.position);
		string itemName = go.transform.parent.name;
		string buttonName = go.name;
		item = _characters.GetCharacterObject().GetComponent<Apparel>();
		// Locked characters cannot be recolored; the click sound has already played.
		bool isLocked = DataController.instance.GetPlayer(_characters.activeCharIndex).IsLocked;
		if(isLocked){
			return;
		}

		Costume tmpC = null;
		if(itemName.Contains("Head")){
			if(buttonName.Contains("Next"))
			{
				item.ChangeColor(item.Head, true);
			}
			else
			{
				item.ChangeColor(item.Head, false);
			}
			
			tmpC = DataController.instance.GetCostume(_characters.activeCharIndex);
			tmpC.head = item.currentIndex;
		}
		else if(itemName.Contains("Body")){
			if(buttonName.Contains("Next"))
			{
				item.ChangeColor(item.Body, true);
			}
			else
			{
				item.ChangeColor(item.Body, false);
			}
			tmpC = DataController.instance.GetCostume(_characters.activeCharIndex);
			tmpC.body = item.currentIndex;
		}
		else if(itemName.Contains("Torso")){
			if(buttonName.Contains("Next"))
			{
				// A "Torso" parent changes the LowerBody part and is stored in costume.lowerBody.
				item.ChangeColor(item.LowerBody, true);
			}
			else
			{
				item.ChangeColor(item.LowerBody, false);
			}
			tmpC = DataController.instance.GetCostume(_characters.activeCharIndex);
			tmpC.lowerBody = item.currentIndex;
		}
		Debug.Log(_characters.activeCharIndex);
		tmpC.Save();
	}
	
	void OnClickFacebook(GameObject go){
		OpenFacebookPage();
		_audioManager.play_sfx("Audio/SFX/click", transform.position);
		Debug.Log ("OnClickFacebook");
	}
	
	/// <summary>
	/// Opens the app-scheme link, then compares Time.timeSinceLevelLoad before and after. When the
	/// difference is one second or less, the web page is opened as well.
	/// </summary>
	private void OpenFacebookPage(){
		float start_time = Time.timeSinceLevelLoad;
		
		//open free facebook app page
		Application.OpenURL("fb://www.facebook.com/profile.php?id=100000000000000");
		
		//if the app link doesn't work redirect to browser
		if (Time.timeSinceLevelLoad - start_time <= 1)
		{
			//no active apps
			Application.OpenURL("https://www.facebook.com/profile.php?id=100000000000000");
		}
	}
	
	/// <summary>
	/// All four drawer buttons are activated first. The drawer then toggles: opening slides them to
	/// staggered y positions over 0.5 s, and closing pulls them all to y -60 over 0.3 s and hides
	/// them afterwards.
	/// </summary>
	void OnClickSettings(GameObject go){
		Debug.Log ("OnClickSettings");
		_audioManager.play_sfx("Audio/SFX/click", transform.position);
		
		_mainMenuView.BtnHD.gameObject.SetActive(true);
		_mainMenuView.BtnMusic.gameObject.SetActive(true);
		_mainMenuView.BtnBGM.gameObject.SetActive(true);
		_mainMenuView.BtnCredits.gameObject.SetActive(true);
		if(!toggleSettings){
			toggleSettings = true;
			iTween.MoveTo(_mainMenuView.BtnMusic.gameObject, iTween.Hash("y", -235f, "islocal", true, "time", 0.5f, "ignoretimescale", true));
			iTween.MoveTo(_mainMenuView.BtnBGM.gameObject, iTween.Hash("y", -155f, "islocal", true, "time", 0.5f, "ignoretimescale", true));
			iTween.MoveTo(_mainMenuView.BtnCredits.gameObject, iTween.Hash("y", -405f, "islocal", true, "time", 0.5f, "ignoretimescale", true));
			iTween.MoveTo(_mainMenuView.BtnHD.gameObject, iTween.Hash("y", -320f, "islocal", true, "time", 0.5f, "ignoretimescale", true));
		}
		else
		{
			toggleSettings = false;
			iTween.MoveTo(_mainMenuView.BtnMusic.gameObject, iTween.Hash("y", -60.0f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInBack, "ignoretimescale", true));
			iTween.MoveTo(_mainMenuView.BtnBGM.gameObject, iTween.Hash("y", -60.0f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInBack, "ignoretimescale", true));
			iTween.MoveTo(_mainMenuView.BtnCredits.gameObject, iTween.Hash("y", -60.0f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInBack, "ignoretimescale", true));
			iTween.MoveTo(_mainMenuView.BtnHD.gameObject, iTween.Hash("y", -60.0f, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInBack, "ignoretimescale", true));
			
			// The 0.3 s delay matches the close tween time, so buttons are deactivated only once
			// they are back at y -60.
			StartCoroutine(DisableSettingButtons(0.3f));
		}
	}
	
	/// <summary>
	/// Hides the four drawer buttons after the given delay. For example, closing and reopening
	/// within 0.3 s leaves toggleSettings true, so they stay visible.
	/// </summary>
	IEnumerator DisableSettingButtons(float time){
		yield return new WaitForSeconds(time);
		// Settings opened again meanwhile keep their buttons.
		if(toggleSettings){
			yield break;
		}
		_mainMenuView.BtnMusic.gameObject.SetActive(false);
		_mainMenuView.BtnBGM.gameObject.SetActive(false);
		_mainMenuView.BtnHD.gameObject.SetActive(false);
		_mainMenuView.BtnCredits.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The new value is the inverse of the audio manager's current SFX state. It is stored through
	/// DataController and then reapplied from settings by MusicSetting.
	/// </summary>
	void OnClickMusic(GameObject go){
		_audioManager.play_sfx("Audio/SFX/click", transform.position);
		
		bool b = _audioManager.isSFXOn();
		
		if(b){
			_dController.setMusic(false);
		}
		else
		{
			_dController.setMusic(true);
		}		
		
		MusicSetting();
	}
	
	/// <summary>
	/// Same toggle pattern as OnClickMusic, using the BGM state. BGMSetting then starts or stops
	/// the tracks from the saved value.
	/// </summary>
	void OnClickBGM(GameObject go){
		_audioManager.play_sfx("Audio/SFX/click", transform.position);
		
		bool b = _audioManager.isBGMOn();
		
		if(b){
			_dController.setBGM(false);
		}
		else
		{
			_dController.setBGM(true);
		}
		
		BGMSetting();
	}
	
	/// <summary>
	/// Flips the saved HD flag and refreshes only the button sprite. No other effect of the flag is
	/// applied here.
	/// </summary>
	void OnClickHD(GameObject go){
		_audioManager.play_sfx("Audio/SFX/click", transform.position);
		Debug.Log("OnClickHD");
		bool b = _dController.settingsData.HDOn;
		
		if(b){
			_dController.setHD(false);
		}
		else
		{
			_dController.setHD(true);
		}
		
		HDSetting();
	}
	
	/// <summary>
	/// Enters character selection: shows Back, moves the select button to x -70, sends the main
	/// menu out, and slides and fades the four character buttons in.
	/// </summary>
	void OnClickCharacterSelect(GameObject go){
		_audioManager.play_sfx("Audio/SFX/click", transform.position);
		Debug.Log ("OnClickCharacterSelect");
		
		_mainMenuView.BtnBack.SetActive(true);
		iTween.MoveTo(_mainMenuView.BtnCharacterSelect, iTween.Hash("x",-70, "islocal", true, "time", 0.5f, "ignoretimescale", true));
		StartCoroutine(AnimateMainMenuOut(0f));
		TweenCharButtonsIn ();
		StartCoroutine(FadeCharacterButtons(0.1f));
		
		// An open drawer is snapped shut instantly to (60, -60) rather than tweened.
		if(toggleSettings){
			toggleSettings = false;
			_mainMenuView.BtnMusic.transform.localPosition = new Vector3(60f, -60f, 0f);
			_mainMenuView.BtnBGM.transform.localPosition = new Vector3(60f, -60f, 0f);
			_mainMenuView.BtnHD.transform.localPosition = new Vector3(60f, -60f, 0f);
			_mainMenuView.BtnCredits.transform.localPosition = new Vector3(60f, -60f, 0f);
		}
		
		if(_mainMenuView.CustomizePanel.activeSelf){
			_mainMenuView.CustomizePanel.SetActive(false);
		}
		// The camera target is the same position used by OnClickCustomize.
		Vector3 moveTo = new Vector3(-0.87f, 1.14f, -1.85f);
		iTween.MoveTo(Camera.main.gameObject,iTween.Hash("position", moveTo, "time", 1, "islocal", true, "ignoretimescale", true));
	}

	/// <summary>
	/// Delays isReadyCustomize by 0.2 s so that the same tap that switched views is not taken as a
	/// customize tap.
	/// </summary>
	IEnumerator DelayCustomize(){
		yield return new WaitForSeconds(0.2f);
		isReadyCustomize = true;
	}
	
	/// <summary>
	/// isReadyCustomize is cleared and the sound plays even when the base-transform check then
	/// rejects the action.
	/// </summary>
	void OnClickBack(GameObject go){
		_audioManager.play_sfx("Audio/SFX/click", transform.position);
		isReadyCustomize = false;
		Debug.Log ("OnClickBack");
		if(!_characters.onBaseTransform){
			return;
		}
		_mainMenuView.BtnBack.SetActive(false);
		StartCoroutine(AnimateMainMenuIn(0.5f));
		TweenCharButtonsOut(iTween.EaseType.easeInBack);
		ResetCharacterIfLocked();
		
		// Returns the camera to the position stored by PosCamera.
		iTween.MoveTo(Camera.main.gameObject,iTween.Hash("position", cameraPos, "time", 1, "islocal", true, "ignoretimescale", true));
		StartCoroutine(DelayCustomize());
	}
	
	/// <summary>
	/// Only logs and plays the click.
	/// </summary>
	void OnClickGameCenter(GameObject go){
		Debug.Log ("OnClickGameCenter");
		_audioManager.play_sfx("Audio/SFX/click", transform.position);
	}
	
	/// <summary>
	/// Fades the credits panel in from alpha 0 over 0.5 s while the distance label fades out.
	/// Beginning a TweenAlpha with duration 0 sets the starting alpha at once.
	/// </summary>
	void OnClickCredits(GameObject go){
		Debug.Log ("OnClickCredits");
		_audioManager.play_sfx("Audio/SFX/click", transform.position);
		
		_mainMenuView.CreditsPanel.SetActive(true);
		_mainMenuView.LblCredits.SetActive(true);
		StartCoroutine(AnimateMainMenuOut(0f));
		TweenAlpha.Begin(_mainMenuView.CreditsPanel, 0f, 0f);
		TweenAlpha.Begin(_mainMenuView.CreditsPanel, 0.5f, 1f);
		TweenAlpha.Begin(_mainMenuView.LblTotalDistance.gameObject, 0.5f, 0f);
	}
	
	/// <summary>
	/// Reverses the credits fade. The panel is left active at alpha 0, and only the credits label
	/// is deactivated.
	/// </summary>
	void OnClickClose (GameObject go){
		Debug.Log ("OnClickClose");
		_audioManager.play_sfx("Audio/SFX/click", transform.position);

		StartCoroutine(AnimateMainMenuIn(0.5f));
		TweenAlpha.Begin(_mainMenuView.CreditsPanel, 0f, 1f);
		TweenAlpha.Begin(_mainMenuView.CreditsPanel, 0.5f, 0f);
		_mainMenuView.LblCredits.SetActive(false);
	}
	
	/// <summary>
	/// After the given delay, slides the menu buttons and distance panel to their on-screen x
	/// positions over 0.5 s. These positions must mirror the ones in AnimateMainMenuOut.
	/// </summary>
	IEnumerator AnimateMainMenuIn(float seconds){
		
		yield return new WaitForSeconds(seconds);
		
		TweenAlpha.Begin(_mainMenuView.LblTotalDistance.gameObject, 0.5f, 1f);
		iTween.MoveTo(_mainMenuView.BtnPlay, iTween.Hash("x",120f, "islocal", true, "time", 0.5f, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.DistancePanel, iTween.Hash("x",-215f, "islocal", true, "time", 0.5f, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.BtnFacebook, iTween.Hash("x",155, "islocal", true, "time", 0.5f, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.BtnGameCenter, iTween.Hash("x",250f, "islocal", true, "time", 0.5f, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.BtnSettings, iTween.Hash("x",60f, "islocal", true, "time", 0.5f, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.BtnMusic.gameObject, iTween.Hash("x",60f, "islocal", true, "time", 0.5f, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.BtnBGM.gameObject, iTween.Hash("x",60f, "islocal", true, "time", 0.5f, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.BtnHD.gameObject, iTween.Hash("x",60f, "islocal", true, "time", 0.5f, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.BtnCredits.gameObject, iTween.Hash("x",60f, "islocal", true, "time", 0.5f, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.BtnBack, iTween.Hash("x",-60f, "islocal", true, "time", 0.5f, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.BtnCharacterSelect, iTween.Hash("x",130f, "islocal", true, "time", 0.5f, "ignoretimescale", true));
		// Clearing the flag here re-enables OnClickCustomize once the menu is back.
		isCustomizing = false;
		// Hides the drawer buttons after the 0.5 s slide unless the drawer has been reopened.
		StartCoroutine(DisableSettingButtons(0.5f));
	}
	
	/// <summary>
	/// Slides the menu pieces to off-screen or mirrored x positions over 0.5 s after the delay.
	/// </summary>
	IEnumerator AnimateMainMenuOut(float seconds){
		if(!isCustomizing){
			isCustomizing = false;
		}
		else{
			isCustomizing = true;
		}
		yield return new WaitForSeconds(seconds);
		// An open drawer is collapsed at once to (60, -60) and marked closed before the slide.
		if(toggleSettings){
			toggleSettings = false;
			_mainMenuView.BtnMusic.transform.localPosition = new Vector3(60f, -60f, 0f);
			_mainMenuView.BtnBGM.transform.localPosition = new Vector3(60f, -60f, 0f);
			_mainMenuView.BtnHD.transform.localPosition = new Vector3(60f, -60f, 0f);
			_mainMenuView.BtnCredits.transform.localPosition = new Vector3(60f, -60f, 0f);
		}
		TweenAlpha.Begin(_mainMenuView.LblTotalDistance.gameObject, 0.5f, 0f);
		iTween.MoveTo(_mainMenuView.BtnPlay, iTween.Hash("x",800f, "islocal", true, "time", 0.5f, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.DistancePanel, iTween.Hash("x",215f, "islocal", true, "time", 0.5f, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.BtnFacebook, iTween.Hash("x",-145f, "islocal", true, "time", 0.5f, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.BtnGameCenter, iTween.Hash("x",-230, "islocal", true, "time", 0.5f, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.BtnSettings, iTween.Hash("x",-60f, "islocal", true, "time", 0.5f, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.BtnMusic.gameObject, iTween.Hash("x",-60f, "islocal", true, "time", 0.5f, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.BtnHD.gameObject, iTween.Hash("x",-60f, "islocal", true, "time", 0.5f, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.BtnBGM.gameObject, iTween.Hash("x",-60f, "islocal", true, "time", 0.5f, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.BtnCredits.gameObject, iTween.Hash("x",-60f, "islocal", true, "time", 0.5f, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.BtnCharacterSelect, iTween.Hash("x",-130f, "islocal", true, "time", 0.5f, "ignoretimescale", true));
		
	}
	
	/// <summary>
	/// Sets all four character buttons fully transparent, then fades each to opaque over 0.7 s in
	/// 0.1 s steps. With seconds = 0.1, the fades start at 0.1, 0.2, 0.3 and 0.4 s.
	/// </summary>
	IEnumerator FadeCharacterButtons(float seconds){
		TweenAlpha.Begin(_mainMenuView.BtnChar1, 0f, 0f);
		TweenAlpha.Begin(_mainMenuView.BtnChar2, 0f, 0f);
		TweenAlpha.Begin(_mainMenuView.BtnChar3, 0f, 0f);
		TweenAlpha.Begin(_mainMenuView.BtnChar4, 0f, 0f);
		yield return new WaitForSeconds(seconds);
		
		TweenAlpha.Begin(_mainMenuView.BtnChar1, 0.7f, 1f);
		yield return new WaitForSeconds(0.1f);
		TweenAlpha.Begin(_mainMenuView.BtnChar2, 0.7f, 1f);
		yield return new WaitForSeconds(0.1f);
		TweenAlpha.Begin(_mainMenuView.BtnChar3, 0.7f, 1f);
		yield return new WaitForSeconds(0.1f);
		TweenAlpha.Begin(_mainMenuView.BtnChar4, 0.7f, 1f);
	}
	
	/// <summary>
	/// Moves the character buttons to x -105, 38, 180 and 320 over one second, and clears
	/// isCustomizing.
	/// </summary>
	private void TweenCharButtonsIn(){
		iTween.MoveTo(_mainMenuView.BtnChar1, iTween.Hash("x",-105f, "islocal", true, "time", 1f, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.BtnChar2, iTween.Hash("x",38f, "islocal", true, "time", 1f, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.BtnChar3, iTween.Hash("x",180f, "islocal", true, "time", 1f, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.BtnChar4, iTween.Hash("x",320f, "islocal", true, "time", 1f, "ignoretimescale", true));
		isCustomizing = false;
	}
	
	/// <summary>
	/// Sends all four character buttons to x 900 over 0.5 s with the caller's easing.
	/// </summary>
	private void TweenCharButtonsOut(iTween.EaseType easetype){
		iTween.MoveTo(_mainMenuView.BtnChar1, iTween.Hash("x",900f, "islocal", true, "time", 0.5f, "easetype", easetype, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.BtnChar2, iTween.Hash("x",900f, "islocal", true, "time", 0.5f, "easetype", easetype, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.BtnChar3, iTween.Hash("x",900f, "islocal", true, "time", 0.5f, "easetype", easetype, "ignoretimescale", true));
		iTween.MoveTo(_mainMenuView.BtnChar4, iTween.Hash("x",900f, "islocal", true, "time", 0.5f, "easetype", easetype, "ignoretimescale", true));
	}

	/// <summary>
	/// If the active character is locked, calls StartWalking(true) on it and picks the first other
	/// index as the active and selected character, activating it with StartWalking(false). For
	/// example, a locked index 0 gives 1, and a locked index 2 gives 0. With a single character,
	/// nothing changes.
	/// </summary>
	private void ResetCharacterIfLocked(){
		if(DataController.instance.GetPlayer(_characters.activeCharIndex).IsLocked){
			CMController activeChar = _characters.characterList[_characters.activeCharIndex].GetComponent<CMController>();
			activeChar.StartWalking(true);
            for(int i = 0; i< _characters.characterList.Count; i++){
                if(i != _characters.activeCharIndex){
					_characters.activeCharIndex = i;
					GameManager.instance.selectedCharIndex=i;
                    CMController obj = _characters.characterList[i].GetComponent<CMController>();
                    _characters.characterList[i].SetActive(true);
					obj.StartWalking(false);
                    break;
                }
            }
        }
	}
	
	/// <summary>
	/// Tap-to-customize path: it needs the base transform, customize mode and the 0.2 s ready
	/// delay. It only steps colors forward, matching the tapped transform name to Head, Tops or
	/// Bottoms.
	/// </summary>
	public void Customize(Transform t){
		if(!_characters.onBaseTransform){
			return;
		}
		
		if(!isCustomizing){
			return;
		}
		if(!isReadyCustomize){
			return;
		}
		_audioManager.play_sfx("Audio/SFX/click", transform.position);
		item = _characters.GetCharacterObject().GetComponent<Apparel>();
		bool isLocked = DataController.instance.GetPlayer(_characters.activeCharIndex).IsLocked;
		if(isLocked){
			return;
		}
		
		Costume tmpC = null;
		if(t.name.Contains("Head")){
			item.ChangeColor(item.Head, true);
			tmpC = DataController.instance.GetCostume(_characters.activeCharIndex);
			tmpC.head = item.currentIndex;
		}
		else if(t.name.Contains("Tops")){
			item.ChangeColor(item.Body, true);
			tmpC = DataController.instance.GetCostume(_characters.activeCharIndex);
			tmpC.body = item.currentIndex;
		}
		else if(t.name.Contains("Bottoms")){
			item.ChangeColor(item.LowerBody, true);
			tmpC = DataController.instance.GetCostume(_characters.activeCharIndex);
			tmpC.lowerBody = item.currentIndex;
		}
		Debug.Log(_characters.activeCharIndex);
		tmpC.Save();
	}
	
	/// <summary>
	/// Fills the name and description labels from the player data at index. The unlock text is
	/// shown only for locked players and is cleared otherwise.
	/// </summary>
	public void SetCharacterInfo(int index){
		_mainMenuView.LblName.text = _dController.GetPlayer(index).Name;
		_mainMenuView.LblDescription.text = _dController.GetPlayer(index).Description;
		
		if(_dController.GetPlayer(index).IsLocked){
			_mainMenuView.LblUnlockDesc.text = _dController.GetPlayer(index).UnlockDescription;
		}else{
			_mainMenuView.LblUnlockDesc.text = string.Empty;
		}
	}
}
