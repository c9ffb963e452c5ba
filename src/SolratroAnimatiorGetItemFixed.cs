/*
 * Polls the character each frame and ends two timed phases by watching layer 0 of one Animator. It
 * clears GetItemState once StandGetItem or CrouchGetItem has played past its end. It calls
 * ClimbPreChanged on the character's SolratroCharacter once the ClimbPre clip has done the same.
 * The assigned Animator must be the one playing those clips, because the name checks read its
 * state.
 */
using UnityEngine;
using SolratroAdventure;

public class SolratroAnimatiorGetItemFixed : MonoBehaviour
{
    [SerializeField]
    private Character character;
    [SerializeField]
    private Animator animator;
    private AnimatorStateInfo animatorStateInfo;
    void Start()
    {
    }
    void Update()
    {
        if (character.GetItemState)
        {
            animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
            // Both conditions must hold. A clip at normalized time 1.2 clears the flag only if it
            // is one of the two get-item clips.
            if (AnimationNameCheck() && animatorStateInfo.normalizedTime > 1f)
            {
                character.GetItemState = false;
            }
        }
        if (character.MovementState == CharacterStates.MovementStates.ClimbPre)
        {
            animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
            if (animatorStateInfo.IsName("ClimbPre") && animatorStateInfo.normalizedTime > 1f)
            {
                // Fires on every frame while the state is still ClimbPre and the clip is past its
                // end, until something changes the state.
                ClimbPreCharacterEvent();
            }
        }
    }
    private bool AnimationNameCheck()
    {
        if (animatorStateInfo.IsName("StandGetItem") || animatorStateInfo.IsName("CrouchGetItem"))
        {
            return true;
        }
        return false;
    }
    private void ClimbPreCharacterEvent()
    {
        // Requires a SolratroCharacter component on the same GameObject as character, otherwise
        // GetComponent returns null.
        character.GetComponent<SolratroCharacter>().ClimbPreChanged();
    }
}
