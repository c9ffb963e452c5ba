/*
 * Sets an AudioSource's volume as the product of its base volume, a fade multiplier, the
 * SoundVolumeManager channel volume chosen by soundMode, and a mute factor. Awake reads the
 * channel settings, applies the volume and optionally plays. It also subscribes to the manager's
 * saveVolumeData and setVolume events so later settings changes reach this source, and OnDestroy
 * unsubscribes. Update advances the fade-out, the hand-off to a follow-on source, and the optional
 * random volume and pitch.
 */
using UnityEngine;

/// <summary>
/// 使用系统前提请先检查相应的对象上是否挂载了SoundVolumeManager系统
/// 该组件 依赖于 SoundVolumeManager系统。在保存需求和功能请在UI场景菜单选择相应的mode
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SolratroSoundVolumeSystem : MonoBehaviour
{
    private SolratroSoundVolumeSystem saveVolumeData;
    private AudioSource audioSource;
    /// <summary>
    /// The manager subscribed to in Awake, kept so OnDestroy unsubscribes from that same one.
    /// </summary>
    private SoundVolumeManager soundVolumeManager;

    [SerializeField] private float _adjustSetVolume = 1f;
    [SerializeField] private float _systemSetVolume;
    /// <summary>
    /// Base volume, taken from the AudioSource in Awake or rerolled within _volumeRange when random
    /// volume is on.
    /// </summary>
    [SerializeField] private float _originalVolume;
    [SerializeField] private bool isMute = false;

    [SerializeField] private bool PlayOnAwake = false;//启用御前开场自动播放
    [SerializeField] private SoundMode soundMode;
    [SerializeField] private float fadeVolume = 1f;
    [SerializeField] private bool fadeOut = false;

    [SerializeField] private bool _isPreMode = false;//开启背景音乐织布衔接模式
    public bool PreMode => _isPreMode;
    [SerializeField] private AudioSource _nextAudioSource;
    public AudioSource NextAudioSource => _nextAudioSource;
    [SerializeField] private bool _isPreOver = false;

    //随机音效系统区域
    [SerializeField] private bool _isUseRandomVolumeMode = false;//使用随机质量模式，取范围值
    [SerializeField] private Vector2 _volumeRange = new Vector2(0.1f, 1f);
    private bool _isChangedRangeVolumeVaule = false;
    [SerializeField] private bool _isUseRandomPitchMode = false;//使用随机音高模式，取范围值
    [SerializeField] private Vector2 _pitchRange = Vector2.zero;
    private bool _isChangedRangePitchVaule = false;


    void Awake()
    {

        audioSource = GetComponent<AudioSource>();
        // Read before anything changes it, so the inspector volume becomes the base that every
        // later multiplication starts from.
        _originalVolume = audioSource.volume;
        if (_isUseRandomVolumeMode)
        {
            RandomVolume();
        }
        // The return value is ignored here. The call matters for its side effects on isMute and
        // _systemSetVolume, which the next line needs.
        SelectMode(soundMode);
        SetAudioSourceVolume();
        if (PlayOnAwake)
        {
            audioSource.Play();
        }
        // OnDestroy removes these subscriptions again.
        soundVolumeManager = Singleton<SoundVolumeManager>.Instance;
        soundVolumeManager.saveVolumeData += LoadVolume;
        soundVolumeManager.setVolume += SetAudioSourceVolume;
    }

    private void OnDestroy()
    {
        soundVolumeManager.saveVolumeData -= LoadVolume;
        soundVolumeManager.setVolume -= SetAudioSourceVolume;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        VolumeFadeOut();
        NextAudioSourcePlay();

        if (_isUseRandomVolumeMode)
        {
            RandomVolume();
        }
        if (_isUseRandomPitchMode)
        {
            RandomPitch();
        }
        // While the game is paused, the channel settings are re-read and applied every frame, so
        // settings changes are heard without waiting for the manager's events.
        if (Time.timeScale == 0)
        {
            LoadVolume();
            SetAudioSourceVolume();
        }
    }

    protected void RandomPitch()
    {
        // Rerolls once per stop: a new pitch is picked while the source is stopped, and the flag
        // blocks further picks until the source is seen playing, which clears it for the next
        // stop.
        if (!_isChangedRangePitchVaule && !audioSource.isPlaying)
        {
            audioSource.pitch = Random.Range(_pitchRange.x, _pitchRange.y);
            _isChangedRangePitchVaule = true;
        }
        else if (_isChangedRangePitchVaule && audioSource.isPlaying)
        {
            _isChangedRangePitchVaule = false;
        }
    }

    protected void RandomVolume()
    {
        if (!_isChangedRangeVolumeVaule && !audioSource.isPlaying)
        {
            // Random.Range with floats can return either end of the range.
            _originalVolume = Random.Range(_volumeRange.x, _volumeRange.y);
            SetAudioSourceVolume();
            _isChangedRangeVolumeVaule = true;
        }
        else if (_isChangedRangeVolumeVaule && audioSource.isPlaying)
        {
            _isChangedRangeVolumeVaule = false;
        }
    }
    private void SetAudioSourceVolume()
    {
        // Example: base 0.8, fade multiplier 1 and channel 0.5 give 0.4. When muted, the last
        // factor is 0, so the volume is 0.
        audioSource.volume = _originalVolume * _adjustSetVolume * _systemSetVolume * ((isMute) ? 0 : 1);
    }

    void LoadVolume()
    {
        // SelectMode already assigns _systemSetVolume, so this assignment stores the same value
        // again.
        _systemSetVolume = SelectMode(soundMode);
    }


    /// <summary>
    /// 设置音乐淡入系统(暂不启用)
    /// </summary>
    public void VolumeFadeIn()
    {

    }

    /// <summary>
    /// 设置音乐淡出系统
    /// </summary>
    private void VolumeFadeOut()
    {
        if (fadeOut)
        {
            // Falls by fadeVolume per second. SetVolumeFadeOut sets fadeVolume to the multiplier's
            // current value, so the fade lasts about one second from any level; for example, 0.5
            // falls at 0.5 per second.
            _adjustSetVolume -= fadeVolume * Time.deltaTime;
            // Same product as SetAudioSourceVolume, with the falling multiplier.
            audioSource.volume = _originalVolume * _adjustSetVolume * _systemSetVolume * ((isMute) ? 0 : 1);
            if (_adjustSetVolume < 0)
            {
                // Restores the multiplier to its level before the fade and stops the source, so a
                // later Play starts at that level.
                _adjustSetVolume = fadeVolume;
                fadeOut = false;
                audioSource.Stop();
                audioSource.volume = _originalVolume * _adjustSetVolume * _systemSetVolume * ((isMute) ? 0 : 1);
            }
        }
    }
    public void SetVolumeFadeOut()
    {
        fadeVolume = _adjustSetVolume;
        fadeOut = true;
    }

    /// <summary>
    /// Only BG, BGM and ME are checked; every other value reads the sound-effect channel.
    /// </summary>
    private float SelectMode(SoundMode soundMode)
    {
        if (soundMode == SoundMode.BG)
        {
            isMute = Singleton<SoundVolumeManager>.Instance.MuteBackGroundSoundVolume;
            return _systemSetVolume = Singleton<SoundVolumeManager>.Instance.BackGroundSoundVolume;
        }
        else if (soundMode == SoundMode.BGM)
        {
            isMute = Singleton<SoundVolumeManager>.Instance.MuteBackGroundMusicVolume;
            return _systemSetVolume = Singleton<SoundVolumeManager>.Instance.BackGroundMusicVolume;
        }
        else if (soundMode == SoundMode.ME)
        {
            isMute = Singleton<SoundVolumeManager>.Instance.MuteMusicalEffectVolume;
            return _systemSetVolume = Singleton<SoundVolumeManager>.Instance.MusicalEffectVolume;
        }
        else//SE
        {
            isMute = Singleton<SoundVolumeManager>.Instance.MuteSoundEffectVolume;
            return _systemSetVolume = Singleton<SoundVolumeManager>.Instance.SoundEffectVolume;
        }
    }

    private void NextAudioSourcePlay()
    {
        if (_isPreMode)
        {
            // _isPreOver records that this source has been seen playing. When the source is later
            // seen stopped, the next source starts once and the flag clears.
            if (_isPreOver && audioSource.isPlaying == false)
            {
                _isPreOver = false;
                _nextAudioSource.Play();
            }
            if (_isPreOver == false && audioSource.isPlaying)
            {
                _isPreOver = true;
            }
        }
    }
}
