/*
 * Exposes two public hooks: one plays the configured sound object through the sound effect
 * manager, the other returns control through the linked story trigger's RecoverController.
 */
using UnityEngine;

public class Demo0225Story_26_ForFireworkEvent : MonoBehaviour
{
    [SerializeField]
    private Demo0225Story_26 demo0225Story_26;

    [SerializeField]
    private GameObject audioSound;

    /// <summary>
    /// 播放音效
    /// </summary>
    public void PlaySound()
    {
        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(audioSound);
    }

    /// <summary>
    /// 恢复
    /// </summary>
    public void Recover()
    {
        demo0225Story_26.RecoverController();
    }
}
