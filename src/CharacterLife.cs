/*
 * Keeps a life count that refills over time and is saved in PlayerPrefs across sessions. Start
 * loads the count, the pending refill time and the seconds per life, then InitLifeTimer adds or
 * removes lives for the time passed since the saved quit time. Update counts the pending time down
 * each frame and adds a life at each multiple of the per-life interval. Pausing or quitting saves
 * the quit time and the pending time for the next load. UpdateLifeCount clamps and saves each
 * change and resets everything once the count is full.
 */
using UnityEngine;
using System;

public class CharacterLife : MonoBehaviour {

	public static CharacterLife instance;
	public int maxLifeCount = 10, currentLifeCount;
	/// <summary>
	/// totalRegenTime is the seconds left until the count is full; regenTimeInSecs is the seconds
	/// one life takes.
	/// </summary>
	public float totalRegenTime, regenTimeInSecs = 300;
	/// <summary>
	/// Set after a timer grant so the grant fires once per matching whole second; ResetIsOnce
	/// clears it two seconds later.
	/// </summary>
	bool isOnce;

	private DateTime loadTime, quitTime;
	private TimeSpan timeSpanSinceQuit;
	private float totalTimeDiff;
	private string min = string.Empty, sec = string.Empty, mils = string.Empty;
	private bool paused;

	void Awake () {
		if(instance == null) instance = this;
	}

	// Use this for initialization
	void Start () {
		currentLifeCount = GetLifeCount();
		totalRegenTime = GetRegenTime();
		regenTimeInSecs = GetRegenTimeInSecs();

		// A full count has nothing to refill, and no pending time means the count is treated as
		// full.
		if(currentLifeCount == maxLifeCount) totalRegenTime = 0;
		if(totalRegenTime == 0) { currentLifeCount = maxLifeCount; SaveLifeCount();	}

		InitLifeTimer();

	}

	// Update is called once per frame
	void Update () {

		if(totalRegenTime != 0) ActivateRegenTimer();

		if(Input.GetKeyDown(KeyCode.D)){ UpdateLifeCount(-1); }
		if(Input.GetKeyDown(KeyCode.A)){ UpdateLifeCount(+1);
										totalRegenTime -= regenTimeInSecs;
										totalRegenTime = Mathf.Clamp(totalRegenTime, 0, (maxLifeCount * regenTimeInSecs) - 0.1f);}
		if(Input.GetKeyDown(KeyCode.X)) {
			PlayerPrefs.DeleteAll();
			Debug.Log("deletedata");
		}

		// A closed ad grants a life when the count is below the maximum, removes one interval from
		// the pending time, and then restarts play in whichever state exists.
		if(UnityAds.instance.isAdsClosed){
			if(currentLifeCount != maxLifeCount){
				UpdateLifeCount(1); 
				static_audiomanager.getInstance.play_sfx("Audio/SFX/SlotWin2", gameObject.transform.position);
				totalRegenTime -= regenTimeInSecs;
				totalRegenTime = Mathf.Clamp(totalRegenTime, 0, (maxLifeCount * regenTimeInSecs) - 0.1f);
				Debug.Log("totalRegentime:" + totalRegenTime);
			}

			if(InGameState.instance != null)
				InGameState.instance.Restart();
			else if(MainMenuState.instance != null) {
				StartCoroutine(MainMenuState.instance.OnClickPlayAnimation());
			}
			UnityAds.instance.isAdsClosed = false;
		}

	}

	void InitLifeTimer(){

		totalTimeDiff = GetTimeDiff();

		loadTime = DateTime.Now;
		// GetQuitTime defaults to loadTime, which was set on the line above, so with no saved quit
		// time the span is zero.
		quitTime = DateTime.FromBinary(Convert.ToInt64(GetQuitTime()));

		TimeSpan span = loadTime.Subtract(quitTime);

		float secsDiff = (float)span.TotalSeconds;
		totalTimeDiff += secsDiff;

		// Being away longer than the pending time means every life has refilled.
		if(totalTimeDiff > totalRegenTime){
			ResetLife();
		}else if(totalTimeDiff < 0){
			

			// A negative difference means the clock went backwards; a gap of at least a full
			// refill sets the count to zero and spreads the gap over the maximum lives.
			if(Mathf.Abs(totalTimeDiff) >= regenTimeInSecs * maxLifeCount){
				int lifeGen = (int)(Mathf.Abs(totalTimeDiff) / maxLifeCount);
				regenTimeInSecs = lifeGen;
				totalRegenTime = Mathf.Abs(totalTimeDiff);

				currentLifeCount = 0;
				SaveLifeCount();

				SaveRegenTimeInSecs(regenTimeInSecs);
			}else{
				
				// Example: a difference of -450 with 300 seconds per life removes ceil(1.5) = 2
				// lives.
				int lifeCounttoSubtract = (int)(Mathf.Ceil(Mathf.Abs(totalTimeDiff) / regenTimeInSecs));
				Debug.Log("-- Life to Subtract : " + lifeCounttoSubtract);
				UpdateLifeCount(-lifeCounttoSubtract);
			}

		}else if(totalTimeDiff == 0){
			
			return;
		}else{ //otherwise

			
			// Example: 700 seconds away at 300 per life lowers the pending time by 700 and adds
			// floor(2.33) = 2 lives.
			totalRegenTime = totalRegenTime - (secsDiff);

			int lifeCounttoAdd = 0;
			if(totalTimeDiff >= regenTimeInSecs){
				lifeCounttoAdd = Mathf.FloorToInt(totalTimeDiff / regenTimeInSecs);
			}

			SaveTimeDiff(totalTimeDiff);
			if(lifeCounttoAdd != 0){
				UpdateLifeCount(lifeCounttoAdd);
			}


		}

	}

	void ResetLife(){
		totalTimeDiff = 0;

		currentLifeCount = maxLifeCount;
		totalRegenTime = 0;
		regenTimeInSecs = 300;

		SaveLifeCount();
		SaveRegenTime();
		SaveRegenTimeInSecs(regenTimeInSecs);
		SaveTimeDiff(totalTimeDiff);

	}

	public void UpdateLifeCount(int value){

		if(value > 0){
			currentLifeCount += value;

			totalTimeDiff = 0;
			SaveTimeDiff(totalTimeDiff);
			Debug.Log("Added " +value +"Life. Total life= " + currentLifeCount);
		}else if(currentLifeCount != 0){
			currentLifeCount += value;
			// Each lost life adds one interval of pending time.
			totalRegenTime += (regenTimeInSecs * Mathf.Abs(value));
			Debug.Log("Decreased Life. Total life= " + currentLifeCount);
		}

		currentLifeCount = Mathf.Clamp(currentLifeCount, 0, maxLifeCount);
		// With 10 lives at 300 seconds the cap is 2999.9.
		totalRegenTime = Mathf.Clamp(totalRegenTime, 0, (maxLifeCount * regenTimeInSecs) - 0.1f);


		if(currentLifeCount == maxLifeCount){
			ResetLife();
		}

		SetNotification();
		SaveLifeCount();
	}

	public void ActivateRegenTimer(){

		totalRegenTime -= Time.deltaTime;

		// Only the lower bound matters here, so the pending time stops at zero.
		totalRegenTime = Mathf.Clamp(totalRegenTime, 0, totalRegenTime);

		// Example: a pending time of 600.4 truncates to 600, and 600 % 300 is 0, so a life is
		// added.
		if((int)totalRegenTime % (int)regenTimeInSecs == 0 && !isOnce){
			UpdateLifeCount(+1);
			SaveTimeDiff(0);
			isOnce = true;
			Invoke("ResetIsOnce", 2f);
		}
	}
	void ResetIsOnce(){
		isOnce = false;
	}

	/// <summary>
	/// Returns minutes and seconds; for example, 125.7 gives "02:05".
	/// </summary>
	public string ComputeTimer(float time){
		min = ((int)(time / 60)).ToString();
		sec = ((int)(time % 60)).ToString();
		mils = ((int)(((Mathf.Abs(time * 100)) % 100))).ToString();

		if(min.Length == 1) min = "0" + min;
		if(sec.Length == 1) sec = "0" + sec;
		if(mils.Length == 1) mils = "0" + mils;
		string text = min + ":" + sec;
		return text;
	}

	void OnApplicationQuit(){
		SaveQuitTime();
		SaveRegenTime();
		SetNotification();
	}

	void OnApplicationPause(bool pauseStatus){
		if(pauseStatus == true){
			SaveQuitTime();
			SaveRegenTime();
			SetNotification();
		}
	}

	void SetNotification(){
	}

	public void SaveLifeCount(){
		PlayerPrefs.SetInt("CurrentLife", currentLifeCount);
	}

	public int GetLifeCount(){
		return PlayerPrefs.GetInt("CurrentLife", maxLifeCount);
	}

	public void SaveRegenTime(){
		PlayerPrefs.SetFloat("RegenTime", totalRegenTime);
	}

	public float GetRegenTime(){
		return PlayerPrefs.GetFloat("RegenTime", 0);
	}

	public void SaveTimeDiff(float time){
		PlayerPrefs.SetFloat("GenQuitTime", time);
	}

	public float GetTimeDiff(){
		return PlayerPrefs.GetFloat("GenQuitTime", 0);
	}

	public void SaveQuitTime(){
		PlayerPrefs.SetString("QuitTime", System.DateTime.Now.ToBinary().ToString());
	}

	public string GetQuitTime(){
		return PlayerPrefs.GetString("QuitTime", loadTime.ToBinary().ToString());
	}

	public void SaveAdjustedTime(){
		PlayerPrefs.SetString("AdjustedTime", loadTime.ToBinary().ToString());
	}

	public string GetAdjustedTime(){
		return PlayerPrefs.GetString("AdjustedTime", loadTime.ToBinary().ToString());
	}

	public void SaveRegenTimeInSecs(float regenTime){
		PlayerPrefs.SetFloat("RegenTimeInSecs", regenTime);
	}

	public float GetRegenTimeInSecs(){
		return PlayerPrefs.GetFloat("RegenTimeInSecs", 300);
	}


}
