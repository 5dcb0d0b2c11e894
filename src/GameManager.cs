using UnityEngine;

/// <summary>
/// Holds what the scenes share: the pause flag, the chosen character and the drunkness of the run.
/// </summary>
public class GameManager : MonoSingleton<GameManager>
{
	private const string DRUNK_PERCENTAGE = "DrunkPercentage";

	public bool isPaused;
	public int selectedCharIndex;
	public float drunkPercentage;

	void Awake () {
		selectedCharIndex = DataController.instance.ActiveCharIndex;
		drunkPercentage = PlayerPrefs.GetFloat(DRUNK_PERCENTAGE, 0f);
	}

	public void SaveDrunkPercentage () {
		PlayerPrefs.SetFloat(DRUNK_PERCENTAGE, drunkPercentage);
	}

	public int GetLifeCount () {
		return CharacterLife.instance.currentLifeCount;
	}
}
