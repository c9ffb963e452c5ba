/*
 * Plays sound effects, keeping one instance per object name under this manager. The first request
 * for a name clones the given object at the origin, parents the clone here and caches it. Later
 * requests with that name replay the cached clone's AudioSource.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 音效管理
/// </summary>
public class SoundEffectManager : Singleton<SoundEffectManager>
{
    //*第一部分（Part1）：变量定义部分
    #region Variables
    private Dictionary<string, GameObject> soundEffectDictionary = new Dictionary<string, GameObject>();
    #endregion
    //*第二部分（Part2）：核心参数调整
    #region Core Parameters





    #endregion
    //*第三部分（Part3）：核心功能实现
    #region Core Mechanisms

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="targetSoundObj"></param>
    public void PlaySoundEffect(GameObject targetSoundObj)
    {
        
        // Keyed by name, so different objects that share a name play the first one's clone.
        // Calling Play again restarts an effect that is still playing.
        if(soundEffectDictionary.ContainsKey(targetSoundObj.name))
        {
            soundEffectDictionary[targetSoundObj.name].GetComponent<AudioSource>().Play();
            
        }
        else
        {
            GameObject _soundEffectTemp = Instantiate(targetSoundObj, new Vector3(0, 0, 0), Quaternion.identity);
            _soundEffectTemp.transform.parent = gameObject.transform;
            soundEffectDictionary.Add(targetSoundObj.name,_soundEffectTemp);
            soundEffectDictionary[targetSoundObj.name].GetComponent<AudioSource>().Play();
        }
    }

    #endregion
}
