/*
 * Animation-event targets for the bull's eye light: one plays its sound, and the other hides the
 * light and starts the strike.
 */
using SolratroAdventure;
using UnityEngine;

public class CoworkerBullEyeLightAnimator : MonoBehaviour
{
    [SerializeField] GameObject _eyelightSound;
    [SerializeField] CoworkerBullY coworkerBullY;
    public void EyeLightStartSound()
    {
        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(_eyelightSound);
    }

    public void AnimatorFinish()
    {
        gameObject.SetActive(false);
        coworkerBullY.SetStrikeState();
    }

}
