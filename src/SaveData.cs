/*
 * Reads and writes settings and save-slot data as JSON through SaveWithJson, and keeps the four
 * settings assets in static fields. Settings go to a Set folder under
 * Application.persistentDataPath, or under a given base folder in the overloads that take
 * filePath. Player and item data go to a per-slot folder whose letter comes from the PlayerPrefs
 * key "DataNumber". GameLoadDate sets that slot, and every later save or load reads it again until
 * it changes.
 */
using UnityEngine;

//生存期：持续Game lifetime被摧毁->需要持久化
public class SaveData : Singleton<SaveData>
{
    /// <summary>
    /// Static, so every SaveData instance, including one made with new, shares these four assets
    /// through the properties below.
    /// </summary>
    protected static ResolutionScriptableObject _resolutionScriptableObject;       //保存分辨率选项
    protected static InputScriptableObject _inputScriptableObject;                 //保存键位分配
    protected static SoundScriptableObject _soundScriptableObject;                 //保存音量设置
    protected static GameSetScriptableObject _gameSetScriptableObject;             //保存游戏内设置


    public ResolutionScriptableObject ResolutionScriptableObject
    {
        get { return _resolutionScriptableObject; }
        set { _resolutionScriptableObject = value; }
    }
    public InputScriptableObject InputScriptableObject
    {
        get { return _inputScriptableObject; }
        set { _inputScriptableObject = value; }
    }
    public SoundScriptableObject SoundScriptableObject
    {
        get { return _soundScriptableObject; }
        set { _soundScriptableObject = value; }
    }
    public GameSetScriptableObject GameSetScriptableObject
    {
        get { return _gameSetScriptableObject; }
        set { _gameSetScriptableObject = value; }
    }

    /// <summary>
    /// filePath is a base folder, and "/Set/Resolution.json" is appended to it; for example,
    /// "Saves" gives "Saves/Set/Resolution.json".
    /// </summary>
    public void SaveResolution(ResolutionScriptableObject value,string filePath)
    {
        SaveWithJson.Instance.SaveToJson(value, filePath + "/Set/Resolution.json");
    }
    /// <summary>
    /// Without a base folder, the file goes to persistentDataPath/Set/Resolution.json.
    /// </summary>
    public void SaveResolution(ResolutionScriptableObject value)
    {
        SaveWithJson.Instance.SaveToJson(value, Application.persistentDataPath + "/Set/Resolution.json");
    }
    public void SaveInput(InputScriptableObject value,string filePath)
    {
        SaveWithJson.Instance.SaveToJson(value, filePath + "/Set/Input.json");
    }
    public void SaveInput(InputScriptableObject _inputScriptableObject, InputScriptableObject value)
    {
        SaveWithJson.Instance.SaveToJson(value, Application.persistentDataPath + "/Set/Input.json");
    }
    public void SaveInput(InputScriptableObject value)
    {
        SaveWithJson.Instance.SaveToJson(value, Application.persistentDataPath + "/Set/Input.json");
    }
    /// <summary>
    /// Reads the file that SaveInput(value, filePath) writes for the same base folder.
    /// </summary>
    public InputScriptableObject LoadInput(string filePath)
    {
        return SaveWithJson.Instance.LoadFromJsonFile<InputScriptableObject>(filePath + "/Set/Input.json");
    }
    public InputScriptableObject LoadInput()
    {
        return SaveWithJson.Instance.LoadFromJsonFile<InputScriptableObject>(Application.persistentDataPath + "/Set/Input.json");
    }
    /// <summary>
    /// SaveSound and LoadSound use the same fixed path; SoundVolumeManager.SaveVolumeData writes
    /// through SaveSound.
    /// </summary>
    public void SaveSound(SoundScriptableObject value)
    {
        SaveWithJson.Instance.SaveToJson(value, Application.persistentDataPath + "/Set/Sound.json");
    }
    public SoundScriptableObject LoadSound()
    {
        return SaveWithJson.Instance.LoadFromJsonFile<SoundScriptableObject>(Application.persistentDataPath + "/Set/Sound.json");
    }
    /// <summary>
    /// Mirrors the sound pair, using GameSet.json.
    /// </summary>
    public void SaveGameSet(GameSetScriptableObject value)
    {
        SaveWithJson.Instance.SaveToJson(value, Application.persistentDataPath + "/Set/GameSet.json");
    }
    public GameSetScriptableObject LoadGameSet()
    {
        return SaveWithJson.Instance.LoadFromJsonFile<GameSetScriptableObject>(Application.persistentDataPath + "/Set/GameSet.json");
    }

    //保存存档
    public void GameSaveDate(PlayerDataScriptableObject value,string _information)
    {
        string dataPathFix = "";
        // PlayerPrefs.GetInt returns 0 when "DataNumber" is unset, so slot X is the default.
        // Values outside 0 to 2 leave dataPathFix empty and the path becomes
        // "Data/Data_<information>.json".
        switch (PlayerPrefs.GetInt("DataNumber"))
        {
            case 0:
                dataPathFix = "X";
                break;
            case 1:
                dataPathFix = "Y";
                break;
            case 2:
                dataPathFix = "Z";
                break;
        }

        SaveWithJson.Instance.SaveToJson_Code(value, Application.persistentDataPath + "/PlayerData/Data"+dataPathFix+"/Data_"+_information+".json");
    }
    /// <summary>
    /// Uses the same slot mapping as GameSaveDate, so a save and a load under the same DataNumber
    /// hit the same file; for example, DataNumber 1 and "Player" give
    /// .../PlayerData/DataY/Data_Player.json.
    /// </summary>
    public PlayerDataScriptableObject LoadSaveDate(string _information)
    {
        string dataPathFix = "";
        switch (PlayerPrefs.GetInt("DataNumber"))
        {
            case 0:
                dataPathFix = "X";
                break;
            case 1:
                dataPathFix = "Y";
                break;
            case 2:
                dataPathFix = "Z";
                break;
        }
        return SaveWithJson.Instance.LoadFromJsonFile_Code<PlayerDataScriptableObject>(Application.persistentDataPath + "/PlayerData/Data"+dataPathFix + "/Data_" + _information + ".json");
    }

    /// <summary>
    /// Item data always goes to Data_Item.json in the current slot folder, so each slot has one
    /// item file.
    /// </summary>
    public void GameSaveItemDate(ItemActionScriptableObject value)
    {
        string dataPathFix = "";
        switch (PlayerPrefs.GetInt("DataNumber"))
        {
            case 0:
                dataPathFix = "X";
                break;
            case 1:
                dataPathFix = "Y";
                break;
            case 2:
                dataPathFix = "Z";
                break;
        }
        
        SaveWithJson.Instance.SaveToJson_Code(value, Application.persistentDataPath + "/PlayerData/Data"+dataPathFix+"/Data_Item.json");
    }
    /// <summary>
    /// Reads the Data_Item.json that GameSaveItemDate writes for the current slot.
    /// </summary>
    public ItemActionScriptableObject LoadSaveItemDate(string _information)
    {
        string dataPathFix = "";
        switch (PlayerPrefs.GetInt("DataNumber"))
        {
            case 0:
                dataPathFix = "X";
                break;
            case 1:
                dataPathFix = "Y";
                break;
            case 2:
                dataPathFix = "Z";
                break;
        }

        return SaveWithJson.Instance.LoadFromJsonFile_Code<ItemActionScriptableObject>(Application.persistentDataPath + "/PlayerData/Data"+dataPathFix+"/Data_Item.json");
    }

    /// <summary>
    /// Chooses the save slot (0 X, 1 Y, 2 Z) that every save and load path reads from "DataNumber",
    /// and takes the slot's item data when it has any; the play scene reads it on its next load.
    /// </summary>
    public void GameLoadDate(int _DataNumber)
    {
        // Stored before the load, because LoadSaveItemDate reads the slot back from PlayerPrefs.
        PlayerPrefs.SetInt("DataNumber", _DataNumber);
        // If the load throws, the slot number set above stays in place and the item data is left
        // as it was.
        try
        {
            Singleton<InitializationScenesScript>.Instance.PlayerData_Item_ScriptableObject = LoadSaveItemDate("Item");
        }
        catch
        {
            print("存档为空");
        }
    }

    /// <summary>
    /// filePath is the full file path and is passed through unchanged, unlike the settings methods,
    /// which add a folder and a file name.
    /// </summary>
    public void SaveJson<T>(T t,string filePath)
    {
        SaveWithJson.Instance.SaveToJson(t, filePath);
    }
    public T LoadJson<T>(string filePath)
    {
        return SaveWithJson.Instance.LoadFromJsonFile<T>(filePath);
    }
}
