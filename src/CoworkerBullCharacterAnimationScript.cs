/*
 * Plays the same clip names on three Animators: body, head and catch. Update replays the switch
 * only when MovementState changes. RecoverHurt then clears character.Hurting once a Hurt or
 * Hurt_Hurt clip has played past its end, or at once under super armor.
 */
using UnityEngine;
using UnityEngine.Events;
using SolratroAdventure;

public class CoworkerBullCharacterAnimationScript : CharacterAnimationScript
{
    [SerializeField]
    private CharacterStates.MovementStates movementState;
    [SerializeField]
    private Animator headAnimator;
    [SerializeField]
    private Animator catchAnimator;

    private AnimatorStateInfo AnimatorStateInfo;
    void Start()
    {
        character.eventHurt += HurtAnimation;
    }
    void Update()
    {
        if (movementState != character.MovementState)
        {
            PlayAnim(character.MovementState);
        }
        RecoverHurt();
    }
    private void RecoverHurt()
    {
        if (movementState == CharacterStates.MovementStates.Hurt || movementState == CharacterStates.MovementStates.Hurt_Hurt)
        {
            AnimatorStateInfo = baseAnimator.GetCurrentAnimatorStateInfo(0);
            // A normalizedTime above 1 means the clip has run past one full length. The name check
            // ties that time to a hurt clip rather than to some other clip on layer 0.
            if ((AnimatorStateInfo.normalizedTime > 1 && (AnimatorStateInfo.IsName("Hurt") || AnimatorStateInfo.IsName("Hurt_Hurt"))) || character.SuperArmor)
            {
                character.Hurting = false;
            }
        }
    }
    public override void PlayAnim(CharacterStates.MovementStates movementStates)
    {
        movementState = character.MovementState;
        base.PlayAnim(movementStates);
    }
    protected override void PlayAnim(string stringName)
    {
        baseAnimator.Play(stringName);
        headAnimator.Play(stringName);
        catchAnimator.Play(stringName);
    }
    protected override void PlayAnim(string stringName, float time)
    {
        // For the two hurt names, all three Animators flash, and head and catch always restart the
        // clip. Only the body's layer-0 restart is skipped under SuperArmor. The time argument is
        // unused; the body always restarts at 0.
        if (stringName == "Hurt" || stringName == "Hurt_Hurt")
        {
            baseAnimator.Play("HurtWhite", 1, 0);
            headAnimator.Play("HurtWhite", 1, 0);
            catchAnimator.Play("HurtWhite", 1, 0);
            headAnimator.Play(stringName);
            catchAnimator.Play(stringName);
        }
        if (!character.SuperArmor)
        {
            baseAnimator.Play(stringName, 0, 0);
        }
    }
}
