/*
 * Holds four volumes (background music, background sound, sound effects, musical effects), each
 * with its own mute flag.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "SolratroTools/Set/Sound")]

public class SoundScriptableObject : ScriptableObject
{
    //音量
    public float backGroundMusicVolume;
    public float backGroundSoundVolume;
    public float soundEffectVolume;
    public float musicalEffectVolume;
    //静音
    public bool muteBackGroundMusicVolume;
    public bool muteBackGroundSoundVolume;
    public bool muteSoundEffectVolume;
    public bool muteMusicalEffectVolume;
}
