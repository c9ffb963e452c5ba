/*
 * Throwing attack that spawns a book from the book pool in the character's facing direction, 1
 * when the scale is positive and -1 otherwise. The pool is initialized in Awake.
 */
using SolratroAdventure;
using UnityEngine;

public class ZombieCoworkerGoatAttack2 : ZombieCoworkerPigAttack1
{
    [SerializeField] private GameObject getCharacterTarget;
    [SerializeField] private GameObject targetObject;
    private void Awake()
    {
        BookPoolSpawner.Instance.Initialization();
    }
    public void ThrowObject()
    {
        BookPoolSpawner.Instance.Spawn(character.transform.localScale.x > 0 ? 1 : -1, character.characterItemManager, character.gameObject);
    }
}
