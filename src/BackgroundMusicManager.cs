/*
 * Plays background music from a list of objects that carry AudioSources, and switches tracks with
 * a fade. Start plays the track whose index is stored in PlayerPrefs. A switch fades out the
 * sources recorded in playingAudio, waits switchTime seconds through SolratroToolsAsync, then
 * plays the new index through PlayNextSound. playingAudio is the state that playing and switching
 * share, so a track must have been played before a switch.
 */
using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// 背景音乐管理八部
/// </summary>
public class BackgroundMusicManager : Singleton<BackgroundMusicManager>
{
    //*第一部分（Part1）：变量定义部分
    #region Variables
    [SerializeField] private GameObject[] defaultBGM;//标签物体设置-默认背景音乐buff标签，用于判定哪些物体被添加了这个buff标签，读取挂载着的音源（audioSource）音频文件clip
    /// <summary>
    /// Delay in seconds between starting the fade-out and playing the next track.
    /// </summary>
    [Header("自由切换")]
    [SerializeField] private float switchTime = 2f;
    /// <summary>
    /// Slot 0 holds the track's own source, and slot 1 holds the source that follows an intro when
    /// the track uses PreMode; a switch fades out both.
    /// </summary>
    [SerializeField] private AudioSource[] playingAudio = new AudioSource[2];//正在播放的音频源
    /// <summary>
    /// Carries the target index across the wait, because the callback takes no arguments.
    /// </summary>
    private int _nextIndex;
    

    #endregion
    //*第二部分（Part2）：核心参数调整
    #region Core Parameters





    #endregion
    //*第三部分（Part3）：核心功能实现
    #region Core Mechanisms

    // Start is called before the first frame update    方法
    void Start()
    {
        PlayDefaultBackgroundMusic();
    }

    /// <summary>
    /// 播放默认背景音乐
    /// </summary>
    private void PlayDefaultBackgroundMusic()
    {
        // GetInt returns 0 when the key is unset, so the first defaultBGM entry is the fallback.
        int index = PlayerPrefs.GetInt("DefaultBackgroundMusic");
        // An out-of-range index or a missing component throws inside PlayBackgroundMusic, and the
        // catch only logs it, so startup goes on without music.
        try
        {
            PlayBackgroundMusic(index);
        }
        catch
        {
            print("没有指定的音乐");
        }
    }
    /// <summary>
    /// 播放背景音乐（指定物体）
    /// </summary>
    /// <param name="targetSoundObj"></param>
    public void PlayBackgroundMusic(GameObject targetSoundObj)
    {

    }
    /// <summary>
    /// 播放背景音乐（指定序号）
    /// </summary>
    /// <param name="index"></param>
    public void PlayBackgroundMusic(int index)
    {
        playingAudio[0] = defaultBGM[index].GetComponent<AudioSource>();//记录音频信息,播放一个音频
        // The object must carry SolratroSoundVolumeSystem; when PreMode is on, the follow-up
        // source is recorded so a later switch fades it too.
        if (playingAudio[0].gameObject.GetComponent<SolratroSoundVolumeSystem>().PreMode)
        {
            print("成功读取了前奏信息");
            playingAudio[1] = playingAudio[0].GetComponent<SolratroSoundVolumeSystem>().NextAudioSource;
        }
        defaultBGM[index].GetComponent<AudioSource>().Play();

    }
    public void Initialization()
    {
        PlayDefaultBackgroundMusic();
    }
    /// <summary>
    /// 切换背景音乐（指定物体）
    /// </summary>
    /// <param name="targetSoundObj"></param>
    public void SwitchBackgroundMusic(GameObject targetSoundObj)
    {

    }
    /// <summary>
    /// 切换背景音乐（指定序号）
    /// </summary>
    /// <param name="index"></param>
    public void SwitchBackgroundMusic(int index)
    {
        // Reads slot 0 without a guard, so a track must already have been played.
        playingAudio[0].GetComponent<SolratroSoundVolumeSystem>().SetVolumeFadeOut();
        // The try covers tracks with no follow-up source in slot 1.
        try { playingAudio[1].GetComponent<SolratroSoundVolumeSystem>().SetVolumeFadeOut(); } catch { print("当前没有对应的音源"); }
        _nextIndex = index;
        Singleton<SolratroToolsAsync>.Instance.SolratroWait(switchTime, PlayNextSound);
    }

    private void PlayNextSound()
    {
        PlayBackgroundMusic(_nextIndex);
    }
    #endregion


}
