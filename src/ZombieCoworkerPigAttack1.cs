/*
 * Attack-phase helper on the animated object that steps the linked character's MovementState
 * through an attack. AttackP moves it to Attack_A1, Attack to Attack_A1d, and AttackD back to Idle
 * with Attacking cleared, which lets the AI's cooldown run again. Defeat flashes the object and
 * destroys the character.
 */
using SolratroAdventure;
using UnityEngine;

public class ZombieCoworkerPigAttack1 : MonoBehaviour
{
    [SerializeField] protected Character character;
    protected virtual void AttackP()
    {
        character.MovementState = CharacterStates.MovementStates.Attack_A1;
    }

    private void Attack()
    {
        character.MovementState = CharacterStates.MovementStates.Attack_A1d;
    }
    protected virtual void AttackD()
    {
        character.MovementState = CharacterStates.MovementStates.Idle;
        character.Attacking = false;
    }

    private void Defeat()
    {
        // Needs an Animator on this same object.
        GetComponent<Animator>().SetBool("isFlash", true);
        character.DestoryObject();
    }
    protected void RecoverHurt()
    {
        if (character.Hurting)
        {
            character.Hurting = false;
        }
    }
}
