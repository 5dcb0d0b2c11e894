/*
 * Static wrappers over Unity PlayerPrefs. add* writes only when the key is absent, set* writes
 * only when it already exists, and get* returns an empty string, 0, 0f or false for a missing key.
 * Booleans are stored as the ints 1 and 0. The instance members flush or delete stored data.
 */
using UnityEngine;

public class SaveData {
	
	private static SaveData _instance = null;
	public static SaveData instance{ get { if (_instance == null) { _instance = new SaveData(); } return _instance;}}
	
	
	/// <summary>
	/// A key must be created through add* before any set* call takes effect, and add* never
	/// overwrites a stored value.
	/// </summary>
	public static void addStringData(string key, string value){
		if(!PlayerPrefs.HasKey(key)){
			PlayerPrefs.SetString(key, value);
		}
	}
	
	public static void addIntData(string key, int value){
		if(!PlayerPrefs.HasKey(key)){
			PlayerPrefs.SetInt(key, value);
		}	
	}
	
	public static void addFloatData(string key, float value){
		if(!PlayerPrefs.HasKey(key)){
			PlayerPrefs.SetFloat(key, value);
		}	
	}
	
	public static void addBoolData(string key, bool value){
		if(!PlayerPrefs.HasKey(key)){
			PlayerPrefs.SetInt(key, boolToInt(value));
		}	
	}
	
	public static string getStringData(string key){
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key);
        }
        else
        {
            return System.String.Empty;
        }
    }
	
	public static int getIntData(string key){
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }
        else
        {
            return 0;
        }
    }
	
	public static float getFloatData(string key){
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetFloat(key);
        }
        else
        {
            return 0.0f;
        }
    }
	
	/// <summary>
	/// A stored 0 and a missing key both read as false; any non-zero int reads as true.
	/// </summary>
	public static bool getBoolData(string key){
		if(PlayerPrefs.HasKey(key)){
			return intToBool(PlayerPrefs.GetInt(key));
		}else{
			return false;
		}
	}
	
	
	/// <summary>
	/// Setting a key that was never added is silently ignored.
	/// </summary>
	public static void setStringData(string key, string value){
		if(PlayerPrefs.HasKey(key)){
			PlayerPrefs.SetString(key, value);
		}
	}
	
	public static void setIntData(string key, int value){
		if(PlayerPrefs.HasKey(key)){
			PlayerPrefs.SetInt(key, value);
		}	
	}
	
	public static void setFloatData(string key, float value){
		if(PlayerPrefs.HasKey(key)){
			PlayerPrefs.SetFloat(key, value);
		}	
	}
	
	public static void setBoolData(string key, bool value){
		if(PlayerPrefs.HasKey(key)){
			PlayerPrefs.SetInt(key, boolToInt(value));
		}	
	}
	
	
	public void saveData(){
		// Writes pending PlayerPrefs changes to storage now instead of waiting for application
		// quit.
		PlayerPrefs.Save();
	}
	
	public void deleteData(string key){
		PlayerPrefs.DeleteKey(key);
	}
	
	public void deleteAllData(){
		PlayerPrefs.DeleteAll();
	}
	
	public static bool hasKey(string key){
		return PlayerPrefs.HasKey(key);
	}
	
	private static int boolToInt(bool val){
		
		if (val)
			return 1;
		else
			return 0;
	}
	
	private static bool intToBool(int val){
		
		if (val != 0)
			return true;
		else
			return false;
	}
	
}
