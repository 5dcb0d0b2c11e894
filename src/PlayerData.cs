/*
 * Holds a playable character's lock state, name, description and unlock description, persisted
 * through SaveData under keys suffixed with the index, such as "Name3" for index 3. The
 * constructor writes the arguments and then reads all four back into the properties. Save writes
 * the current values out again.
 */
using UnityEngine;

public class PlayerData
{
	int index;
	bool isLocked;
	string name;
	string desc;
	string unlockdesc;
	
	Costume _costumePlayer;
	
	public PlayerData(int _index,bool _isLocked,string _name,string _desc,string _unlockDesc) {
		// Save the player data on the device's file
		index = _index;
		SaveData.addBoolData("IsLocked"+index,_isLocked); 
		SaveData.addStringData("Name"+index,_name); 
		SaveData.addStringData("Description"+index,_desc); 
		SaveData.addStringData("UnlockDescription"+index,_unlockDesc); 
		
		// Retrieve all the player data that was set
		IsLocked = SaveData.getBoolData("IsLocked"+index); 
		Name = SaveData.getStringData("Name"+index); 
		Description = SaveData.getStringData("Description"+index); 
		UnlockDescription = SaveData.getStringData("UnlockDescription"+index) ;
	}
	#region Getter and Setter
	
	public int Index {
		get {
			return index;
		}
		set {
			// Changing the index redirects later Save calls to the new index's keys, and Save
			// leaves the old keys untouched.
			index = value;
		}
	}
	
	public bool IsLocked {
		get {
			return isLocked;
		}
		set {
			isLocked = value;
		}
	}
	
	public string Name {
		get {
			return name;
		}
		set {
			name = value;
		}
	}
	
	public string Description {
		get {
			return desc;
		}
		set {
			desc = value;
		}
	}
	
	public string UnlockDescription {
		get {
			return unlockdesc;
		}
		set {
			unlockdesc = value;
		}
	}
	#endregion
	
	/// <summary>
	/// Unlike the constructor, Save does not read the values back afterwards.
	/// </summary>
	public void Save() {
		// Set the saving data
		SaveData.setBoolData("IsLocked"+index,IsLocked); 
		SaveData.setStringData("Name"+index,Name); 
		SaveData.setStringData("Description"+index,Description); 
		SaveData.setStringData("UnlockDescription"+index,UnlockDescription); 
	}
}
