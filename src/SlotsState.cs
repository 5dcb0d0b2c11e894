/*
 * Runs the slot-machine screen that picks three drinks and their multipliers before a run, then
 * loads the game scene. OnStart builds the view, restores each reel's stop, multiplier and lock
 * flag from PlayerPrefs, and slides the reel panel in. A spin click removes the listeners and
 * loops every unlocked reel with iTween. StopSpin then halts the reels one by one at random stop
 * points and draws a multiplier for each. Each revealed or locked reel adds its drink strength
 * times its multiplier to a running total through GetDrunkPercentage, and the resulting average is
 * stored in GameManager before the scene changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/** 
* @class SlotsState
* @desc Holds logic for the Slots screen 
*/
public class SlotsState : BasicGameState
{
	private Game _game;
	private TransitionManager _transition;
	private SlotsView _slotsview;
	private static_audiomanager _audio;

	/// <summary>
	/// Local y that a spinning reel scrolls down to, after which OnCompleteMoveTo puts it back at 0
	/// and starts another pass.
	/// </summary>
	private const float minPosition = -1582f;
	/// <summary>
	/// Six reel positions, one per drink; an index into this array is both the value saved under
	/// the Slot keys and the case GetDrunkPercentage switches on, so the order must match cases 0
	/// to 5.
	/// </summary>
	private float[] stopPoints = new float[]{0, -270, -558, -804, -1082, -1346};
	/// <summary>
	/// Values a reel's multiplier can take; LoadSlotData replaces this with all ones when the best
	/// distance is below 120, which also limits the later draws in SpinMultiplier and
	/// RandomMultiplier.
	/// </summary>
	private float[] multiplier = new float[]{1, 3, 5};

	private int spinCount;
	/// <summary>
	/// One multiplier per reel, indexed 0 to 2; InitMultiplier must add the three entries before
	/// any index is assigned.
	/// </summary>
	private List<float> randMultiplier;
	/// <summary>
	/// Reels the spinning code leaves alone: locks the player clicked, locks restored at load, and
	/// reels StopSpin has already stopped.
	/// </summary>
	private List<int> lockedSlotList = new List<int>();
	private float percentage, totalPercentage, averagePercentage;
	/// <summary>
	/// Counts only clicked or restored locks; reels that StopSpin adds to lockedSlotList are not
	/// counted here.
	/// </summary>
	private int lockSlotCount;
	private bool spinning;

	/** 
	 * 
	 * @function OnStart
	 * @desc Initialize unity stuff
	 * 
	 */
	public override void OnStart()
	{
		// The view must exist before Init, which casts it to SlotsView.
		view = SlotsView.Create();

		// Init creates randMultiplier and _slotsview, and both the listener setup and LoadSlotData
		// need them.
		Init();
		AddGUIListeners();

		//load data whether its new save or from previous drinks
		LoadSlotData();

		// The panel stays hidden until TweenSlotPanel runs, so it does not appear in its final
		// place before sliding in.
		_slotsview.SlotsHolder.SetActive(false);
		Invoke("TweenSlotPanel", 0.5f);


		_audio.play_bgm("Audio/BGM/bgm_v2");
	}

	public override void OnEnd()
	{
		// Removing a handler that is no longer subscribed does nothing, so this still works after
		// OnClickSpin has already removed them.
		RemoveGUIListeners ();
		base.OnEnd();
	}

	/** 
	 * 
	 * @function Init
	 * @desc Initialize any variables
	 * 
	 */
	private void Init()
	{
		_game = Game.instance;
		_transition = TransitionManager.instance;
		_slotsview = view as SlotsView;
		_audio = static_audiomanager.getInstance;
		randMultiplier = new List<float>();
	}

	private void TweenSlotPanel()
	{
		Debug.Log("Tween Panel");
		_slotsview.SlotsHolder.SetActive(true);
		// MoveFrom starts the panel at twice the screen height and eases it down to where the
		// prefab places it.
		iTween.MoveFrom(_slotsview.SlotsHolder, iTween.Hash("y", Screen.height * 2f, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuint, "islocal", true));
	}

	private void LoadSlotData()
	{
		InitMultiplier();

		Debug.Log("Load Saved Data");
		//slot positions
		for (int i = 0; i < 3; i++) 
		{
			int savedIndex = GetSlotsResults(i);
			// This local shadows the field, so the array is reached as this.multiplier. A value of
			// 0 is the PlayerPrefs default and means nothing is saved yet: the default shown counts.
			float multiplier = GetMultiplierResults(i);
			int lockBtn = GetLockedBtn(i);

			// With no save the index defaults to 0, which puts the reel at the top stop, y = 0.
			_slotsview.SlotItems[i].transform.localPosition = new Vector3(0, stopPoints[savedIndex]);

			if (multiplier == 0) {
				multiplier = this.multiplier[i];
				_slotsview.LblMultiplier [i].text = "x" + this.multiplier[i].ToString ();
			} else {
				_slotsview.LblMultiplier [i].text = "x" + multiplier.ToString ();
			}


			if (lockBtn == 1) {
				Debug.Log ("Locked");
				lockSlotCount++;
				lockedSlotList.Add (i);
				// A restored lock adds its drink to totalPercentage exactly as a clicked lock
				// does.
				randMultiplier [i] = multiplier;
				GetDrunkPercentage (savedIndex, multiplier);
				_slotsview.BtnLock [i].GetComponent<UISprite> ().spriteName = "btn_slots_lock";
			}
		}

		if (DataController.instance.BestDistance < 120) {
			Debug.Log ("Deactivate Multiplier");
			multiplier = new float[]{1, 1, 1};
			for (int i = 0; i < 3; i++) {
				_slotsview.LblMultiplier [i].text = "x" + multiplier [i].ToString ();
			}
		}

		_slotsview.SetDrunkness(0f);

		// This replaces the average computed from locked reels, while totalPercentage keeps their
		// contributions for the next GetDrunkPercentage call.
		averagePercentage = GameManager.instance.drunkPercentage;
	}

	/// <summary>
	/// Seeds randMultiplier with 1, 3, 5 in reel order; entries for locked reels are overwritten in
	/// the loop above.
	/// </summary>
	private void InitMultiplier()
	{
		randMultiplier.Add(multiplier[0]);
		randMultiplier.Add(multiplier[1]);
		randMultiplier.Add(multiplier[2]);
	}

	/** 
	 * 
	 * @function AddGUIListeners
	 * @desc Adds listeners for GUI 
	 * 
	 */
	private void AddGUIListeners()
	{
		_slotsview.onClickSpin += OnClickSpin;
		_slotsview.onClickLock += OnClickLock;
	}

	/** 
	 * 
	 * @function RemoveGUIListeners
	 * @desc Removes listeners for GUI 
	 * 
	 */
	private void RemoveGUIListeners()
	{
		_slotsview.onClickSpin -= OnClickSpin;
		_slotsview.onClickLock -= OnClickLock;
	}

	/**
	 * 
	 * @function OnClickSpin
	 * @desc Spins the slots
	 * @param GameObject
	 * 
	 */
	private void OnClickSpin(GameObject go)
	{
		// Both spin and lock listeners are removed and nothing in this state adds them back, so a
		// screen visit allows one spin.
		RemoveGUIListeners();
		_slotsview.BtnSpin.isEnabled = false;
		SpinItems ();
		_audio.play_sfx("Audio/SFX/hitSpinButton", this.transform.position);

		// With every reel locked, StopSpin reveals nothing, so the stored average is shown
		// straight away.
		if (lockSlotCount == 3) {
			_slotsview.SetDrunkness(averagePercentage);
		}
	}

	private void OnClickLock(GameObject go)
	{
		UISprite sprite = go.GetComponent<UISprite> ();
		int lockSlot = GetLockedSlot (go.name);
		string getMulti = _slotsview.LblMultiplier [lockSlot].text;
		// Drops the leading "x", so a label of "x3" parses to 3.
		getMulti = getMulti.Remove (0, 1);

		if (sprite.spriteName == "btn_slots_unlocked") {
			// Clicking can lock at most two reels; a third lock click returns before any state
			// changes.
			if (lockSlotCount == 2) {
				return;
			}

			sprite.spriteName = "btn_slots_lock";

			if (!lockedSlotList.Contains (lockSlot)) {
				lockedSlotList.Add (lockSlot);
			}

			lockSlotCount++;
			SaveLockedBtn (lockSlot, 1);
			// A locked reel's drink counts at the multiplier shown, as a reel locked at load does.
			randMultiplier [lockSlot] = float.Parse (getMulti);
			// The saved Slot value is the stop the reel currently shows, since StopSpin saves it
			// and LoadSlotData positions the reel from it.
			GetDrunkPercentage (GetSlotsResults (lockSlot), randMultiplier [lockSlot]);
		} else {
			sprite.spriteName = "btn_slots_unlocked";
			lockedSlotList.Remove (lockSlot);
			lockSlotCount--;
			SaveLockedBtn (lockSlot, 0);
			// Unlocking takes the reel's drink back out, so a spin does not count it twice.
			GetDrunkPercentage (GetSlotsResults (lockSlot), -randMultiplier [lockSlot]);
		}

		_audio.play_sfx("Audio/SFX/click", this.transform.position);
	}

	/// <summary>
	/// Maps a lock button to its reel by the first digit found in its name; any name with neither
	/// "0" nor "1" maps to reel 2.
	/// </summary>
	private int GetLockedSlot(string name)
	{
		if (name.Contains("0"))
			return 0;
		else if (name.Contains("1"))
			return 1;
		else
			return 2;
	}

	/**
	 * 
	 * @function SpinItems
	 * @desc Spins the unlocked items and stops them after 1.5s
	 * 
	 */ 
	private void SpinItems()
	{
		Debug.Log ("locked count " + lockSlotCount);
		if (lockSlotCount < 3) {
			_audio.play_sfx("Audio/SFX/spinReels3", this.transform.position);
		}
		spinning = true;
		//shuffle
		for (int i = 0; i < _slotsview.SlotItems.Count; i++) {
			if (!lockedSlotList.Contains (i)) {
				TweenMoveTo (_slotsview.SlotItems [i], UnityEngine.Random.Range (0.2f, 0.5f));
			}
		}

		// Both coroutines are started by name and run at the same time: one flickers the labels
		// and one stops the reels.
		StartCoroutine("SpinMultiplier");

		//stop
		StartCoroutine("StopSpin");
	}

	/// <summary>
	/// Rewrites each unlocked label every frame. StopSpin adds each stopped reel to lockedSlotList,
	/// and that is what freezes its label.
	/// </summary>
	IEnumerator SpinMultiplier()
	{
		while (spinning) {
			for (int i = 0; i < _slotsview.LblMultiplier.Count; i++) {
				if (!lockedSlotList.Contains (i)) {
					_slotsview.LblMultiplier [i].text = "x" + multiplier [Random.Range (0, multiplier.Length)];
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Draws the final multiplier for each unlocked reel before the reels stop, so the value shown
	/// on a reel and the value saved for it match.
	/// </summary>
	void RandomMultiplier()
	{
		for (int i = 0; i < _slotsview.LblMultiplier.Count; i++) {
			if (!lockedSlotList.Contains (i)) {
				int ran = UnityEngine.Random.Range(0, multiplier.Length);
				randMultiplier [i] = multiplier [ran];
			}
		}
	}

	IEnumerator StopSpin()
	{
		yield return new WaitForSeconds (1.5f);
		if (lockSlotCount < 3) {
			RandomMultiplier ();

			for (int i = 0; i < _slotsview.SlotItems.Count; i++) {
				if (!lockedSlotList.Contains (i)) {
					iTween.Stop (_slotsview.SlotItems [i]);
					int index = UnityEngine.Random.Range (0, stopPoints.Length);
					// A random stop from 0 to 5 is both the resting position and the drink index
					// passed to GetDrunkPercentage.
					iTween.MoveTo (_slotsview.SlotItems [i], iTween.Hash ("y", stopPoints [index], "time", 0.5f, "easetype", iTween.EaseType.spring, "islocal", true));
					SaveSlotsResults (i, index);

					yield return new WaitForSeconds (0.3f);

					if (!lockedSlotList.Contains (i)) {
						// This lock is kept only in memory and is not saved through SaveLockedBtn,
						// so the next visit restores only the locks the player clicked.
						lockedSlotList.Add (i);
					}
					_slotsview.LblMultiplier [i].text = "x" + randMultiplier [i].ToString ();
					// Each reveal adds its drink to the total and shows the updated average, so
					// the meter rises reel by reel.
					_slotsview.SetDrunkness (GetDrunkPercentage (index, randMultiplier [i]));
					SaveMultiplierResults (i, randMultiplier [i]);

					if (lockSlotCount < 3)
						_audio.play_sfx ("Audio/SFX/SlotWin2", this.transform.position);
					
					yield return new WaitForSeconds (0.2f);
				}
			}
		}

		yield return new WaitForSeconds (0.5f);
		Debug.Log ("Playcount " + DataController.instance.PlayCount);
		// The first ten plays go to the tutorial scene instead of the normal one.
		if (DataController.instance.PlayCount < 10)
			_transition.LoadScene(SceneType.TUTORIAL, GameStateType.IN_GAME, 1f, 1f);
		else 
			_transition.LoadScene(SceneType.IN_GAME, GameStateType.IN_GAME, 1f, 1f);

		_slotsview.SetDrunkness (averagePercentage);
		// The final average is stored in GameManager and saved, and LoadSlotData reads it back on
		// the next visit.
		GameManager.instance.drunkPercentage = averagePercentage;
		GameManager.instance.SaveDrunkPercentage ();
	}

	private void TweenMoveTo(GameObject go, float time)
	{
		Hashtable ht = new Hashtable ();
		ht.Add ("go", go);
		ht.Add ("time", time);

		// A linear scroll to minPosition; when it finishes, iTween calls OnCompleteMoveTo on this
		// state's GameObject with the reel and its pass time.
		iTween.MoveTo(go, iTween.Hash("y", minPosition, "time", time, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "OnCompleteMoveTo", "oncompletetarget", gameObject, "oncompleteparams", ht));
	}

	/// <summary>
	/// Resets the reel to y = 0 and starts another pass, looping until StopSpin calls iTween.Stop
	/// on it.
	/// </summary>
	private void OnCompleteMoveTo(Hashtable param)
	{
		GameObject go = param["go"] as GameObject;
		float time = (float) param ["time"];

		iTween.Stop(go);
		go.transform.localPosition = Vector3.zero;
		TweenMoveTo(go, time);
	}

	/// <summary>
	/// Adds strength × multiplier to totalPercentage and returns total / 6. For example, vodka
	/// (index 5, 43) at x5 adds 215; if the total was 90 it becomes 305 and the average is about
	/// 50.83. A negative multiplier subtracts, and an index outside 0 to 5 counts as beer.
	/// </summary>
	float GetDrunkPercentage(int index, float multiplier)
	{
		string drunkText;
		switch (index) {
		case 0:
			drunkText = "beer";
			percentage = 6;
			break;
		case 1:
			drunkText = "wine";
			percentage = 15;
			break;
		case 2:
			drunkText = "whiskey";
			percentage= 30;
			break;
		case 3:
			drunkText = "rhum";
			percentage = 32;
			break;
		case 4:
			drunkText = "tequila";
			percentage = 20;
			break;
		case 5:
			drunkText = "vodka";
			percentage = 43;
			break;
		default:
			drunkText = "beer";
			percentage = 6;
			break;
		}

		float multi = percentage * multiplier;
		totalPercentage = totalPercentage + multi;
		averagePercentage = totalPercentage / 6f;
	
		return averagePercentage;
	}

	void SaveSlotsResults(int index, int stopPointIndex)
	{
		// The keys are Slot0 to Slot2, Multiplier0 to Multiplier2 and BtnLock0 to BtnLock2, one
		// per reel.
		PlayerPrefs.SetInt ("Slot" + index.ToString (), stopPointIndex);
	}

	int GetSlotsResults(int index)
	{
		return PlayerPrefs.GetInt ("Slot" + index.ToString (), 0);
	}

	void SaveMultiplierResults(int index, float multiplier)
	{
		PlayerPrefs.SetFloat ("Multiplier" + index.ToString (), multiplier);
	}

	float GetMultiplierResults(int index)
	{
		return PlayerPrefs.GetFloat ("Multiplier" + index.ToString (), 0);
	}

	void SaveLockedBtn(int index, int lockValue)
	{
		PlayerPrefs.SetInt ("BtnLock" + index.ToString (), lockValue);
	}

	int GetLockedBtn(int index)
	{
		return PlayerPrefs.GetInt ("BtnLock" + index.ToString (), 0);
	}

	/// <summary>
	/// This saves multiplier 1 rather than 0, so after a reset LoadSlotData shows x1 on every reel
	/// instead of the default 1, 3, 5.
	/// </summary>
	void ResetAllSlotsData()
	{
		for (int i = 0; i < 3; i++) {
			SaveSlotsResults (i, 0);
			SaveMultiplierResults (i, 1);
			SaveLockedBtn (i, 0);
		}
	}
}
