/*
 * Exposes two public parameterless methods, and each hands its configured sound GameObject to the
 * SoundEffectManager singleton to play.
 */
using UnityEngine;

public class SolratroAnimatiorEatingSoundScript : MonoBehaviour
{
    [SerializeField]
    private GameObject soundObject;
    [SerializeField]
    private GameObject eatFinishSoundObject;

    public void PlayEatingSound()
    {
        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(soundObject);
    }
    public void PlayEatFinishSound()
    {
        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(eatFinishSoundObject);
    }
}
