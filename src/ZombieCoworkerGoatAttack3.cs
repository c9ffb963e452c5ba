/*
 * Throwing attack with two projectiles whose pools are both initialized in Awake. The first
 * ThrowObject with AttackType 0 throws dumbbells and sets AttackType to 1. Every later throw is a
 * durian, because this class never sets AttackType back to 0.
 */
using SolratroAdventure;
using UnityEngine;

public class ZombieCoworkerGoatAttack3 : ZombieCoworkerPigAttack1
{
    [SerializeField] private GameObject getCharacterTarget;
    [SerializeField] private GameObject targetObject;
    [SerializeField]public int AttackType;
    private void Awake()
    {
        DurianPoolSpawner.Instance.Initialization();
        DumbbellsPoolSpawner.Instance.Initialization();
    }
    public void ThrowObject()
    {
        if (AttackType == 0)
        {
            // Direction is 1 only for a positive scale, so a zero scale throws to -1.
            DumbbellsPoolSpawner.Instance.Spawn(character.transform.localScale.x > 0 ? 1 : -1, character.characterItemManager, character.gameObject);
            AttackType = 1;
        }
        else
        {
            DurianPoolSpawner.Instance.Spawn(character.transform.localScale.x > 0 ? 1 : -1, character.characterItemManager, character.gameObject);
        }
        
        
    }
}
