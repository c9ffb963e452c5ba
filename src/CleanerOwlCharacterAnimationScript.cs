/*
 * Single-animator subclass. Update replays the switch whenever character.MovementState differs
 * from the cached movementState, and Start hooks HurtAnimation to the hurt event.
 */
using UnityEngine;
using UnityEngine.Events;
using SolratroAdventure;

public class CleanerOwlCharacterAnimationScript : CharacterAnimationScript
{
    [SerializeField]
    private CharacterStates.MovementStates movementState;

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
    }
    public override void PlayAnim(CharacterStates.MovementStates movementStates)
    {
        // Caches the character's current state rather than the argument, because Update compares
        // against that value on the next frame.
        movementState = character.MovementState;
        base.PlayAnim(movementStates);
    }
    protected override void PlayAnim(string stringName)
    {
        baseAnimator.Play(stringName);
    }
}
