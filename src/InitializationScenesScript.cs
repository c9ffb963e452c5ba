/*
 * Prepares the settings and save data at startup and exposes them to the rest of the game. Awake
 * fixes the persistent data root, creates the settings and save-slot folders, then runs
 * Initialization, which starts one loader per settings file and one for player data. Each loader
 * is guarded by a static flag, so it runs once per process even if the scene loads again. A loader
 * takes a Resources default, writes it to JSON when no file exists, or else replaces it with the
 * saved copy. The results sit in static fields reached through the instance properties, and the
 * Save/Load helpers use the same files later.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;
using Input = UnityEngine.Input;

public class InitializationScenesScript : Singleton<InitializationScenesScript>
{
    /// <summary>
    /// Static, so a true value survives scene loads and makes any later instance skip the matching
    /// loader.
    /// </summary>
    private static bool isSetResolution = false;
    private static bool isSetInput = false;
    private static bool isSetSound = false;
    private static bool isSetGameSet = false;
    private string filePath;
    private ResolutionScriptableObject _resolution;


    /// <summary>
    /// Shared by every instance through the properties below, so whatever a loader or setter stores
    /// here is what all callers see.
    /// </summary>
    protected static ResolutionScriptableObject _resolutionScriptableObject;
    protected static InputScriptableObject _inputScriptableObject;
    protected static SoundScriptableObject _soundScriptableObject;
    protected static GameSetScriptableObject _gameSetScriptableObject;

    protected static PlayerDataScriptableObject _playerData_Skill_00_ScriptableObject;

    protected static ItemActionScriptableObject _playerData_Item_ScriptableObject;

    protected static PlayerDataScriptableObject _playerData_Weapon_00_ScriptableObject;

    [SerializeField] private bool testMode;

    private static bool isLoadPlayerData = false;


    private void Awake()
    {
        // Every path below is built by appending to this root, so it must be set before the
        // folders are created and the loaders start.
        filePath = Application.persistentDataPath ?? "";
        // Runs first so the Set folder and the slot folders exist when the loaders write their
        // JSON files there.
        CreateSetFolder();
        StartCoroutine(Initialization());
    }

    private System.Collections.IEnumerator Initialization()
    {
        // Each loader yields only at its very end, so StartCoroutine runs its whole load
        // synchronously; by the time the build-index check below runs, every needed file has
        // already been read or written.
        if (!isSetResolution)
        {
            StartCoroutine(InitializationLoadResolution());
        }

        if (!isSetInput)
        {
            StartCoroutine(InitializationLoadInput());
        }

        if (!isSetSound)
        {
            StartCoroutine(InitializationLoadSound());
        }

        if (!isSetGameSet)
        {
            StartCoroutine(InitializationLoadGameSet());
        }

        if (!isLoadPlayerData)
        {
            StartCoroutine(InitializationLoadPlayerData());
        }

        // Only the startup scene (build index 0) moves on: it waits two seconds here, then
        // LoadMainMenuScene hands a further 2f and a callback that loads build index 1 to
        // SolratroWait.
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            yield return new WaitForSeconds(2f);

            LoadMainMenuScene();
        }
    }

    private System.Collections.IEnumerator InitializationLoadPlayerData()
    {
        string dataPathFix = "";
        // GetInt returns 0 when DataNumber was never stored, so a fresh install uses slot X; 1
        // gives Y and 2 gives Z, while any other value leaves the suffix empty and the path
        // becomes .../PlayerData/Data/Data_Item.json.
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

        LoadItem(dataPathFix);

        // The assignment runs before the yield, so the flag is already true when the load
        // finishes; yielding a plain bool only waits one frame.
        yield return isLoadPlayerData = true;
    }

    /// <summary>
    /// Loads the skill defaults from Resources, then seeds Data_Skill.json with them when the file
    /// is missing or replaces them with the saved copy. With suffix X the file is
    /// &lt;persistentDataPath&gt;/PlayerData/DataX/Data_Skill.json.
    /// </summary>
    private void LoadSkill(string dataPathFix)
    {
        var dataName = "Skill";
        _playerData_Skill_00_ScriptableObject =
            Resources.Load("Scriptable/Data/00_Prologue/00_Prologue_" + dataName) as PlayerDataScriptableObject;

        if (!File.Exists(filePath + @"/PlayerData/Data" + dataPathFix +
                         "/Data_" + dataName + ".json"))
        {
            MonoBehaviour.print(dataPathFix + dataName);
            SaveWithJson.Instance.SaveToJson_Code(_playerData_Skill_00_ScriptableObject,
                filePath + @"/PlayerData/Data" + dataPathFix +
                "/Data_" + dataName + ".json");
        }
        else
        {
            MonoBehaviour.print("保存到新目录了");
            _playerData_Skill_00_ScriptableObject =
                SaveWithJson.Instance.LoadFromJsonFile_Code<PlayerDataScriptableObject>(filePath + @"/PlayerData/Data" +
                    dataPathFix +
                    "/Data_" + dataName + ".json");
        }
    }

    /// <summary>
    /// Same seed-or-load pattern as LoadSkill, for Data_Item.json, with the item action defaults as
    /// the seed.
    /// </summary>
    private void LoadItem(string dataPathFix)
    {
        var dataName = "Item";
        _playerData_Item_ScriptableObject =
            Resources.Load("Scriptable/Item/Item Action Scriptable Object") as ItemActionScriptableObject;

        if (!File.Exists(filePath + @"/PlayerData/Data" + dataPathFix +
                         "/Data_" + dataName + ".json"))
        {
            MonoBehaviour.print(dataPathFix + dataName);
            SaveWithJson.Instance.SaveToJson_Code(_playerData_Item_ScriptableObject,
                filePath + @"/PlayerData/Data" + dataPathFix +
                "/Data_" + dataName + ".json");
        }
        else
        {
            MonoBehaviour.print("保存到新目录了");
            _playerData_Item_ScriptableObject =
                SaveWithJson.Instance.LoadFromJsonFile_Code<ItemActionScriptableObject>(filePath +
                    @"/PlayerData/Data" + dataPathFix + "/Data_" + dataName + ".json");
        }
    }

    /// <summary>
    /// Same seed-or-load pattern for Data_Weapon.json, seeded from the prologue weapon asset.
    /// </summary>
    private void LoadWeapon(string dataPathFix)
    {
        var dataName = "Weapon";
        _playerData_Weapon_00_ScriptableObject =
            Resources.Load("Scriptable/Data/00_Prologue/00_Prologue_" + dataName) as PlayerDataScriptableObject;

        if (!File.Exists(filePath + @"/PlayerData/Data" + dataPathFix +
                         "/Data_" + dataName + ".json"))
        {
            MonoBehaviour.print(dataPathFix + dataName);
            SaveWithJson.Instance.SaveToJson_Code(_playerData_Weapon_00_ScriptableObject,
                filePath + @"/PlayerData/Data" + dataPathFix +
                "/Data_" + dataName + ".json");
        }
        else
        {
            MonoBehaviour.print("保存到新目录了");
            _playerData_Weapon_00_ScriptableObject =
                SaveWithJson.Instance.LoadFromJsonFile_Code<PlayerDataScriptableObject>(filePath + @"/PlayerData/Data" +
                    dataPathFix +
                    "/Data_" + dataName + ".json");
        }
    }

    private void LoadMainMenuScene()
    {
        Singleton<SolratroToolsAsync>.Instance.SolratroWait(2f, () => SceneManager.LoadScene(1));
    }

    /// <summary>
    /// Creates the settings folder and one folder per save slot; DataX, DataY and DataZ match the
    /// suffixes chosen from DataNumber, and CreateDirectory also makes the PlayerData parent when
    /// needed.
    /// </summary>
    private void CreateSetFolder()
    {
        if (!Directory.Exists(filePath + @"/Set"))
        {
            Directory.CreateDirectory(filePath + @"/Set");
        }

        if (!Directory.Exists(filePath + @"/PlayerData/DataX"))
        {
            Directory.CreateDirectory(filePath + @"/PlayerData/DataX");
        }

        if (!Directory.Exists(filePath + @"/PlayerData/DataY"))
        {
            Directory.CreateDirectory(filePath + @"/PlayerData/DataY");
        }

        if (!Directory.Exists(filePath + @"/PlayerData/DataZ"))
        {
            Directory.CreateDirectory(filePath + @"/PlayerData/DataZ");
        }
    }

    private System.Collections.IEnumerator InitializationLoadResolution()
    {
        // Unlike the other loaders, this one loads the Resources default only when no file exists.
        // On the first run it forces 1920x1080 full screen and writes the default asset; later
        // runs apply the saved width and height but keep the current full-screen state.
        if (!File.Exists(filePath + @"/Set/Resolution.json"))
        {
            _resolutionScriptableObject = Resources.Load("Scriptable/ResolutionScriptableObject") as
                ResolutionScriptableObject;
            Screen.SetResolution(1920, 1080, true);

            SaveResolution(_resolutionScriptableObject, filePath);
        }
        else
        {
            _resolutionScriptableObject =
                LoadJson<ResolutionScriptableObject>(filePath + @"/Set/Resolution.json");
            Screen.SetResolution(_resolutionScriptableObject.resolutionX, _resolutionScriptableObject.resolutionY,
                Screen.fullScreen);
        }

        yield return isSetResolution = true;
    }

    private System.Collections.IEnumerator InitializationLoadInput()
    {
        // The default is loaded first and kept only when Input.json is missing, in which case it
        // is written out as the seed file.
        _inputScriptableObject =
            Resources.Load("Scriptable/InputScriptableObject") as InputScriptableObject;

        if (!File.Exists(filePath + @"/Set/Input.json"))
        {
            SaveInput(_inputScriptableObject, filePath);
        }
        else
        {
            // LoadInput reads from Application.persistentDataPath, the same root that Awake stored
            // in filePath.
            _inputScriptableObject = LoadInput();
        }

        yield return isSetInput = true;
    }

    private System.Collections.IEnumerator InitializationLoadSound()
    {
        // Sound, and GameSet below, follow the same seed-or-load rule through the generic helpers
        // with a full path.
        _soundScriptableObject =
            Resources.Load("Scriptable/SoundScriptableObject") as SoundScriptableObject;

        if (!File.Exists(filePath + @"/Set/Sound.json"))
        {
            SaveJson(_soundScriptableObject, filePath + @"/Set/Sound.json");
        }
        else
        {
            _soundScriptableObject =
                LoadJson<SoundScriptableObject>(filePath + @"/Set/Sound.json");
        }

        yield return isSetSound = true;
    }

    private System.Collections.IEnumerator InitializationLoadGameSet()
    {
        _gameSetScriptableObject =
            Resources.Load("Scriptable/GameSetScriptableObject") as GameSetScriptableObject;

        if (!File.Exists(filePath + @"/Set/GameSet.json"))
        {
            SaveJson(_gameSetScriptableObject, filePath + @"/Set/GameSet.json");
        }
        else
        {
            _gameSetScriptableObject =
                LoadJson<GameSetScriptableObject>(filePath + @"/Set/GameSet.json");
        }

        yield return isSetGameSet = true;
    }

    /// <summary>
    /// Appends a language code to a resource path from the stored language setting: Chinese gives
    /// CH and English gives EN, so "Menu" becomes "MenuCH"; any other value returns the path
    /// unchanged.
    /// </summary>
    public string LanguagePath(string path)
    {
        switch (GameSetScriptableObject.Language)
        {
            case (int)Language.简体中文: //中文
                path += "CH";
                break;
            case (int)Language.English: //美国英文
                path += "EN";
                break;
        }

        return path;
    }

    private void Update()
    {
    }

    /// <summary>
    /// The setters only replace the shared static object; nothing is written to disk until one of
    /// the Save methods is called.
    /// </summary>
    public ResolutionScriptableObject ResolutionScriptableObject
    {
        get => _resolutionScriptableObject;
        set => _resolutionScriptableObject = value;
    }

    public InputScriptableObject InputScriptableObject
    {
        get => _inputScriptableObject;
        set => _inputScriptableObject = value;
    }

    public SoundScriptableObject SoundScriptableObject
    {
        get => _soundScriptableObject;
        set => _soundScriptableObject = value;
    }

    public GameSetScriptableObject GameSetScriptableObject
    {
        get => _gameSetScriptableObject;
        set => _gameSetScriptableObject = value;
    }

    public PlayerDataScriptableObject PlayerData_Skill_00_ScriptableObject
    {
        get => _playerData_Skill_00_ScriptableObject;
        set => _playerData_Skill_00_ScriptableObject = value;
    }

    public ItemActionScriptableObject PlayerData_Item_ScriptableObject
    {
        get => _playerData_Item_ScriptableObject;
        set => _playerData_Item_ScriptableObject = value;
    }

    public PlayerDataScriptableObject PlayerData_Weapon_00_ScriptableObject
    {
        get => _playerData_Weapon_00_ScriptableObject;
        set => _playerData_Weapon_00_ScriptableObject = value;
    }

    /// <summary>
    /// This overload takes an explicit root and is used at startup with filePath; the one-argument
    /// form uses Application.persistentDataPath, so both reach the same file.
    /// </summary>
    public void SaveResolution(ResolutionScriptableObject value, string filePath)
    {
        SaveWithJson.Instance.SaveToJson(value, filePath + @"/Set/Resolution.json");
    }

    public void SaveResolution(ResolutionScriptableObject value)
    {
        SaveWithJson.Instance.SaveToJson(value, Application.persistentDataPath + @"/Set/Resolution.json");
    }

    public void SaveInput(InputScriptableObject value, string filePath)
    {
        SaveWithJson.Instance.SaveToJson(value, filePath + @"/Set/Input.json");
    }

    public void SaveInput(InputScriptableObject _inputScriptableObject, InputScriptableObject value)
    {
        SaveWithJson.Instance.SaveToJson(value, Application.persistentDataPath + @"/Set/Input.json");
    }

    public void SaveInput(InputScriptableObject value)
    {
        SaveWithJson.Instance.SaveToJson(value, Application.persistentDataPath + @"/Set/Input.json");
    }

    /// <summary>
    /// Reads Input.json under the given root; the parameterless overload below uses the persistent
    /// data root instead.
    /// </summary>
    public InputScriptableObject LoadInput(string filePath)
    {
        return SaveWithJson.Instance.LoadFromJsonFile<InputScriptableObject>(filePath + @"/Set/Input.json");
    }

    public InputScriptableObject LoadInput()
    {
        return SaveWithJson.Instance.LoadFromJsonFile<InputScriptableObject>(Application.persistentDataPath +
            @"/Set/Input.json");
    }

    public void SaveSound(SoundScriptableObject value)
    {
        SaveWithJson.Instance.SaveToJson(value, Application.persistentDataPath + @"/Set/Sound.json");
    }

    public SoundScriptableObject LoadSound()
    {
        return SaveWithJson.Instance.LoadFromJsonFile<SoundScriptableObject>(Application.persistentDataPath +
            @"/Set/Sound.json");
    }

    public void SaveGameSet(GameSetScriptableObject value)
    {
        SaveWithJson.Instance.SaveToJson(value, Application.persistentDataPath + @"/Set/GameSet.json");
    }

    public GameSetScriptableObject LoadGameSet()
    {
        return SaveWithJson.Instance.LoadFromJsonFile<GameSetScriptableObject>(Application.persistentDataPath +
            @"/Set/GameSet.json");
    }

    /// <summary>
    /// Thin generic wrappers that let the loaders pass any settings type and full path straight
    /// through to SaveWithJson.
    /// </summary>
    public void SaveJson<T>(T t, string filePath)
    {
        SaveWithJson.Instance.SaveToJson(t, filePath);
    }

    public T LoadJson<T>(string filePath)
    {
        return SaveWithJson.Instance.LoadFromJsonFile<T>(filePath);
    }

    /// <summary>
    /// Chosen over the GameSet overload by argument type, and writes to its own file under Set
    /// rather than to GameSet.json.
    /// </summary>
    public void SaveGameSet(WeaponInformationTextScriptableObject value)
    {
        SaveWithJson.Instance.SaveToJson(value, Application.persistentDataPath + @"/Set/1234.json");
    }

    public void SaveGameSet(SkillInformationTextScriptableObject value)
    {
        SaveWithJson.Instance.SaveToJson(value, Application.persistentDataPath + @"/Set/12234.json");
    }
}
