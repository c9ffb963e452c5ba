using UnityEngine;

/// <summary>
/// 这个是主要的剧情文字在游戏内表现的时候的对话语音
/// </summary>
[CreateAssetMenu(menuName = "SolratroTools/Text/StoryCharacterSound")]
public class StoryCharacterSoundScriptableObject : ScriptableObject
{
    /// <summary>
    /// 剧情对话框出现的时候附属的音色
    /// </summary>
    public AudioClip[] characterSound;
}
