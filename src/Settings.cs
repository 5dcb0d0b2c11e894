/*
 * Holds the music, BGM and HD toggles under the fixed keys "Music", "BGM" and "HD", so every
 * instance shares the same three saved values. The constructor and Save both write and then read
 * back.
 */
using UnityEngine;

public class Settings
{
	// Variables
	bool _musicOn;
	bool _bgmOn;
	bool _hdOn;
	
	/// <summary>
	/// The parameters share names with the fields and hide them, so the add calls use the arguments
	/// and the fields are set only through the properties.
	/// </summary>
	public Settings(bool _musicOn,bool _bgmOn, bool _hdOn) {
		// Save the settings on the current device
		SaveData.addBoolData("Music",_musicOn); 
		SaveData.addBoolData("BGM",_bgmOn); 
		SaveData.addBoolData("HD",_hdOn); 
		
		// Retrieve the settings from the current device
		MusicOn = SaveData.getBoolData("Music");
		BgmOn = SaveData.getBoolData("BGM");
		HDOn = SaveData.getBoolData("HD");
	}
	#region Getter and Setter
	
	public bool MusicOn {
		get {
			return _musicOn;
		}
		set {
			_musicOn = value;
		}
	}
	
	public bool BgmOn {
		get {
			return _bgmOn;
		}
		set {
			_bgmOn = value;
		}
	}
	
	public bool HDOn {
		get {
			return _hdOn;
		}
		set {
			_hdOn = value;
		}
	}
	#endregion
	
	public void Save() {
		// Set the settings
		SaveData.setBoolData("Music",MusicOn) ;
		SaveData.setBoolData("BGM",BgmOn); 
		SaveData.setBoolData("HD",HDOn);
		
		MusicOn = SaveData.getBoolData("Music");
		BgmOn = SaveData.getBoolData("BGM");
		HDOn = SaveData.getBoolData("HD");
	}
}
