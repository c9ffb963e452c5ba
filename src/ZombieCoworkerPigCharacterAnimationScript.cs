/*
 * Single-animator variant that replays the switch when MovementState changes and hooks
 * HurtAnimation to the hurt event. RecoverHurt clears character.Hurting once the Hurt clip passes
 * its end, or at once under super armor.
 */
using UnityEngine;
using UnityEngine.Events;
using SolratroAdventure;

public class ZombieCoworkerPigCharacterAnimationScript : CharacterAnimationScript
{
    [SerializeField]
    private CharacterStates.MovementStates movementState;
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
    public override void PlayAnim(CharacterStates.MovementStates movementStates)
    {
        movementState = character.MovementState;
        base.PlayAnim(movementStates);
    }
    protected override void PlayAnim(string stringName)
    {
        baseAnimator.Play(stringName);
    }
    protected override void PlayAnim(string stringName, float time)
    {
        // Only "Hurt" adds the HurtWhite overlay; the other hurt names just restart their clip.
        if (stringName == "Hurt")
        {
            baseAnimator.Play("HurtWhite", 1, 0);
        }
        // Under super armor the layer-0 clip is not restarted. Otherwise it restarts at 0,
        // whatever time is passed in.
        if (!character.SuperArmor)
        {
            baseAnimator.Play(stringName, 0, 0);
        }
    }
    private void RecoverHurt()
    {
        if (movementState == CharacterStates.MovementStates.Hurt)
        {
            AnimatorStateInfo = baseAnimator.GetCurrentAnimatorStateInfo(0);
            // With SuperArmor set, Hurting clears on the first frame the state is Hurt, without
            // waiting for the clip to end.
            if ((AnimatorStateInfo.normalizedTime > 1 && AnimatorStateInfo.IsName("Hurt")) || character.SuperArmor)
            {
                character.Hurting = false;
            }
        }
    }
}
