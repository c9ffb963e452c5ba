/*
 * Dash attack for ZombieCoworkerPigG, which must be on the character. AttackP sets a dash push of
 * 6 in the facing direction, and Attack ends the push. AttackD replays Attack_A1p_1X until
 * attackCount reaches 2, giving up to three passes, because ZombieCoworkerPigG.Attack resets the
 * count to 0.
 */
using SolratroAdventure;
using UnityEngine;

public class ZombieCoworkerPigAttack2 : ZombieCoworkerPigAttack1
{
    
    protected override void AttackP()
    {
        base.AttackP();
        character.GetComponent<ZombieCoworkerPigG>().attackMoveSpeed = 1;
        // Scale 1 gives 6 and scale -1 gives -6. SetMoveSpeed adds this value to the walk speed.
        character.GetComponent<ZombieCoworkerPigG>().attackMoveSpeed = character.transform.localScale.x * 6;
    }

    private void Attack()
    {
        character.MovementState = CharacterStates.MovementStates.Attack_A1d;
        character.GetComponent<ZombieCoworkerPigG>().attackMoveSpeed = 0;
    }
    protected override void AttackD()
    {
        // Counts 0 and 1 replay the attack and increase the count; at 2 the attack ends.
        if(character.GetComponent<ZombieCoworkerPigG>().attackCount < 2)
        {
            character.MovementState = CharacterStates.MovementStates.Attack_A1p_1X;
            character.GetComponent<ZombieCoworkerPigG>().attackCount++;
        }
        else
        {
            character.MovementState = CharacterStates.MovementStates.Idle;
            character.Attacking = false;
        }
        
    }

    private void Defeat()
    {
        GetComponent<Animator>().SetBool("isFlash", true);
        character.DestoryObject();
    }
}
