/*
 * Animation-side helper for the bull: Defeat sets the flash flag and asks the character to destroy
 * itself, and PlayStepSound plays the step sound.
 */
using UnityEngine;

using SolratroAdventure;

public class CoworkerBullAttack : MonoBehaviour
{


    [SerializeField] Character character;

    [SerializeField] GameObject stepSound;
    public void Defeat()
    {
        GetComponent<Animator>().SetBool("isFlash", true);
        character.DestoryObject();
    }

    public void PlayStepSound()
    {
        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(stepSound);
    }
}
