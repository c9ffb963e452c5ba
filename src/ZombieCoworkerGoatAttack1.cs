/*
 * Throwing attack for the goat. ThrowObject asks the object in getCharacterTarget, through
 * IGetCharacterTarget, for the current player, then spawns a mug from the mug pool in the
 * character's facing direction, aimed at that player.
 */
using SolratroAdventure;
using UnityEngine;

public class ZombieCoworkerGoatAttack1 : ZombieCoworkerPigAttack1
{
    [SerializeField]private GameObject getCharacterTarget;
    [SerializeField] private GameObject targetObject;
    private void Awake()
    {
        MugCupPoolSpawner.Instance.Initialization();
    }
    public void ThrowObject()
    {
        // When there is no current target, targetObject keeps the last target it received or its
        // serialized value.
        if(getCharacterTarget.GetComponent<IGetCharacterTarget>().GetCharacterTarget() != null)
        {
            targetObject = getCharacterTarget.GetComponent<IGetCharacterTarget>().GetCharacterTarget();
        }
        MugCupPoolSpawner.Instance.Spawn(character.transform.localScale.x > 0 ? 1 : -1, character.characterItemManager, character.gameObject,targetObject);
    }
}
