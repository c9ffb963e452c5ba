/*
 * Forwards to a linked Character: DefeatToP2 sets Defeat_P2, and Defeat raises the Animator's
 * isFlash flag before calling DestoryObject.
 */
using SolratroAdventure;
using UnityEngine;

public class CleanerOwlAttack1 : MonoBehaviour
{
    [SerializeField]
    private Character character;

    public void DefeatToP2()
	{
        character.MovementState = CharacterStates.MovementStates.Defeat_P2;
    }
    public void Defeat()
    {
        GetComponent<Animator>().SetBool("isFlash", true);
        character.DestoryObject();
    }
}
