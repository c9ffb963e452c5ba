/*
 * Holds the four volume levels and four mute flags for the game's sound groups. Awake takes the
 * sound asset from InitializationScenesScript and copies its values into the fields.
 * SaveVolumeData writes that asset to disk through SaveData and then notifies listeners. The
 * property setters change only the fields, so a new value reaches the file only if it is also
 * written to the asset.
 */
using UnityEngine;
using UnityEngine.Events;

public class SoundVolumeManager : Singleton<SoundVolumeManager>
{
    //*1.背景音乐音量
    //*2.背景音效音量
    //*3.其他声音音量
    //*4.主题音量
    //*5.背景音乐音量静音
    //*6.背景音效音量静音
    //*7.其他声音音量静音
    //*8.主题音量静音
    [SerializeField] private float _backGroundMusicVolume;
    /// <summary>
    /// LoadVolumeData fills these fields from the asset, so the inspector values are overwritten in
    /// Awake.
    /// </summary>
    [SerializeField] private float _backGroundSoundVolume;
    private float _soundEffectVolume;
    private float _musicalEffectVolume;
    /// <summary>
    /// Invoked after each save so that listeners can react.
    /// </summary>
    public SaveVolumeData saveVolumeData;//记录的音频数据

    [SerializeField] private bool _muteBackGroundMusicVolume;
    [SerializeField] private bool _muteBackGroundSoundVolume;
    [SerializeField] private bool _muteSoundEffectVolume;
    [SerializeField] private bool _muteMusicalEffectVolume;

    /// <summary>
    /// Serialized, but Awake replaces it with the asset from InitializationScenesScript.
    /// </summary>
    [SerializeField] private SoundScriptableObject _soundScriptableObject;
    private InitializationScenesScript _initializationScenesScript;
    public UnityAction setVolume;//设置音量
    /// <summary>
    /// The setters below change only this manager's fields, not the asset or the file.
    /// </summary>
    public float BackGroundMusicVolume
    {
        get { return _backGroundMusicVolume; }
        set { _backGroundMusicVolume = value; }
    }
    public float BackGroundSoundVolume
    {
        get { return _backGroundSoundVolume; }
        set { _backGroundSoundVolume = value; }
    }
    public float SoundEffectVolume
    {
        get { return _soundEffectVolume; }
        set { _soundEffectVolume = value; }
    }
    public float MusicalEffectVolume
    {
        get { return _musicalEffectVolume; }
        set { _musicalEffectVolume = value; }
    }
    public bool MuteBackGroundMusicVolume
    {
        get { return _muteBackGroundMusicVolume; }
        set { _muteBackGroundMusicVolume = value; }
    }
    public bool MuteBackGroundSoundVolume
    {
        get { return _muteBackGroundSoundVolume; }
        set { _muteBackGroundSoundVolume = value; }
    }
    public bool MuteSoundEffectVolume
    {
        get { return _muteSoundEffectVolume; }
        set { _muteSoundEffectVolume = value; }
    }
    public bool MuteMusicalEffectVolume
    {
        get { return _muteMusicalEffectVolume; }
        set { _muteMusicalEffectVolume = value; }
    }


    // Start is called before the first frame update
    private void Awake()
    {
        // InitializationScenesScript must have its asset ready before this Awake, because
        // LoadVolumeData reads it straight away.
        _soundScriptableObject = Singleton<InitializationScenesScript>.Instance.SoundScriptableObject;
        LoadVolumeData();//从文件中读取配置信息进入设置内

    }

    //按键或者保存操作
    public void SaveVolumeData()
    {
        // A new instance is enough, because SaveSound goes through SaveWithJson's singleton and a
        // fixed path.
        SaveData _saveData = new SaveData();
        // Writes the asset's current values, not the fields above.
        _saveData.SaveSound(_soundScriptableObject);
        // Listeners run after the write call returns; ?. skips the call when none are attached.
        saveVolumeData?.Invoke();

    }
    /// <summary>
    /// 读取数据
    /// </summary>
    public void LoadVolumeData()
    {

        // Copies each of the four volumes and four mute flags one to one; calling this again after
        // the asset changes resyncs the fields.
        _backGroundMusicVolume = _soundScriptableObject.backGroundMusicVolume;
        _backGroundSoundVolume = _soundScriptableObject.backGroundSoundVolume;
        _soundEffectVolume = _soundScriptableObject.soundEffectVolume;
        _musicalEffectVolume = _soundScriptableObject.musicalEffectVolume;

        _muteBackGroundMusicVolume = _soundScriptableObject.muteBackGroundMusicVolume;
        _muteBackGroundSoundVolume = _soundScriptableObject.muteBackGroundSoundVolume;
        _muteSoundEffectVolume = _soundScriptableObject.muteSoundEffectVolume;
        _muteMusicalEffectVolume = _soundScriptableObject.muteMusicalEffectVolume;
    }
}
