/*
 * Keeps the player's coins, life, best and total distance, play count and chosen character in a
 * lazily built singleton, mirrored to SaveData under fixed string keys. The constructor registers
 * each key with the value it is given through addIntData/addFloatData, then fills its fields from
 * what SaveData returns for that key. It also builds a Settings object and four PlayerData and
 * four Costume entries, keyed 0 to 3. Each set mutator changes one value and then calls Save,
 * which writes all six values and reads them back into the properties.
 */
using System.Collections.Generic;
using UnityEngine;

//--DataController--
public class DataController {
    private static DataController _instance = null;

    public static DataController instance {
        get {
            if (_instance == null) {
                // The instance is always built with every starting value at zero; these go to
                // SaveData before the stored values are read.
                _instance = new DataController(0,0,0.0f,0.0f,0,0);
            }
            return _instance;
        }
    }

    private int _level;
    private int _coins;
    private int _life;
    private float _bestDistance;
    private float _totalDistance;
    private int _playCount;
    private int _activeCharIndex;
    private PlayerData pData;
    private Settings sData;

    Dictionary<int,Costume> costumeDict = new Dictionary<int,Costume>();
    Dictionary<int,PlayerData> playerDict = new Dictionary<int,PlayerData>();

    public DataController(int coins, int life, float meters, float totalmeters, int playCount, int selectedCharIndex){
        SaveData.addIntData("Coins",coins);
        SaveData.addIntData("Life",life);
        SaveData.addFloatData("Meters",meters);
        SaveData.addFloatData("TotalMeters",totalmeters);
        SaveData.addIntData("PlayCount",playCount);
        SaveData.addIntData("CharIndex",selectedCharIndex);

        // The fields are read back from SaveData rather than taken from the constructor arguments.
        _coins = SaveData.getIntData("Coins");
        _life = SaveData.getIntData("Life");
        _bestDistance = SaveData.getFloatData("Meters");
        _totalDistance = SaveData.getFloatData("TotalMeters");
        _playCount = SaveData.getIntData("PlayCount");
        _activeCharIndex = SaveData.getIntData("CharIndex");

        sData = new Settings (true,true,false);
        PlayerData player_I = new PlayerData (0,false,"DEREK","TALL. DARK. HANDSOME.", string.Empty);
        PlayerData player_II = new PlayerData (1,false,"GWEN","PARTY TILL I DROP!", string.Empty);
        // Indexes 2 and 3 are built with the second argument true and carry an unlock hint, while
        // 0 and 1 have an empty hint.
        PlayerData player_III = new PlayerData (2,true,"BRUCE","SINGLE AND READY TO MINGLE!.", "Walk 10000m to unlock.");
        PlayerData player_IIII = new PlayerData (3,true,"JENNILYN","SUPER MODEL. HOT MAMA", "Walk 20000m to unlock.");

        playerDict.Add(0,player_I);
        playerDict.Add(1,player_II);
        playerDict.Add(2,player_III);
        playerDict.Add(3,player_IIII);

        // The costumes differ only in their first argument, which matches their dictionary key.
        Costume costume_I = new Costume(0,0,0,0);
        Costume costume_II = new Costume(1,0,0,0);
        Costume costume_III = new Costume(2,0,0,0);
        Costume costume_IIII = new Costume(3,0,0,0);

        costumeDict.Add (0,costume_I);
        costumeDict.Add (1,costume_II);
        costumeDict.Add (2,costume_III);
        costumeDict.Add (3,costume_IIII);
    }

    public int Coins{
        set{ _coins = value;}
        get{ return _coins; }
    }
    public int Life {
        set { _life = value;}
        get { return _life; }
    }
    public float BestDistance {
        set {_bestDistance = value;}
        get {return _bestDistance; }
    }
    public float TotalDistance {
        set {_totalDistance = value;}
        get {return _totalDistance; }
    }
    public int PlayCount {
        set {_playCount = value;}
        get {return _playCount;}
    }
    public int ActiveCharIndex {
        set {_activeCharIndex = value;}
        get {return _activeCharIndex;}
    }

    public Settings settingsData {
        get{return sData;}
    }

    public void Save(){
        SaveData.setIntData("Coins",Coins);
        SaveData.setIntData ("Life",Life);
        SaveData.setFloatData ("Meters",BestDistance);
        SaveData.setFloatData ("TotalMeters",TotalDistance);
        SaveData.setIntData ("PlayCount",PlayCount);
        SaveData.setIntData ("CharIndex",ActiveCharIndex);

        // Reading every value back after writing leaves the properties holding exactly what
        // SaveData returns for each key.
        Coins = SaveData.getIntData("Coins");
        Life = SaveData.getIntData ("Life");
        BestDistance = SaveData.getFloatData ("Meters");
        TotalDistance = SaveData.getFloatData ("TotalMeters");
        PlayCount = SaveData.getIntData ("PlayCount");
        ActiveCharIndex = SaveData.getIntData ("CharIndex");
    }

    //CHARACTER
    //Costumes
     
    public Costume GetCostume(int index){
        // An unknown index returns null instead of throwing.
        if (costumeDict.ContainsKey (index))
            return costumeDict[index];
        else
            return null;
    }

    //Player Manager
   
    public PlayerData GetPlayer(int index){
        // An unknown index returns null, so callers must check the result before using it.
        if (playerDict.ContainsKey(index))
            return playerDict[index];
        else
            return null;
    }

    /// <summary>
    /// Adds life, which may be negative, only while Life is above zero; otherwise Life is set to 0.
    /// Example: Life 3 plus -1 gives 2, Life 1 plus -5 gives -4, and the next call then resets it
    /// to 0; Life 0 plus 1 stays 0.
    /// </summary>
    public void setPlayerLife(int life){
        if (Life > 0) {
            Life = Life + life;
        } else {
            Life = 0;
        }
        Save ();
    }

    public void setPlayerCoins(int coins){
        Coins = Coins + coins;
        Save ();
    }

    public void setBestDistance(float distance){
        // Only a larger distance replaces the best: a run of 120 after a best of 150 leaves 150,
        // but Save runs either way.
        if (distance > BestDistance) {
            BestDistance = distance;
        }
        Save ();
    }

    public void setTotalDistance(float newDistance){
        TotalDistance = TotalDistance + newDistance;
        Save ();
    }

    public void setPlayer(){
        // Throws a NullReferenceException when ActiveCharIndex is outside 0 to 3, because
        // GetPlayer then returns null.
        GetPlayer(ActiveCharIndex).Save ();
    }

    public void SetPlayCount(){
        PlayCount++;
        Save ();
    }

    public void SaveActiveCharacter(int index){
        ActiveCharIndex = index;
        Save ();
    }

    //Settings Manager
    public void setMusic(bool status){
        // Settings changes are stored through sData.Save, not through this class's Save, so the
        // six player values are not written here.
        sData.MusicOn = status;
        sData.Save ();
    }

    public void setBGM(bool status){
        sData.BgmOn = status;
        sData.Save ();
    }

    public void setHD(bool status){
        sData.HDOn = status;
        sData.Save ();
    }
}
