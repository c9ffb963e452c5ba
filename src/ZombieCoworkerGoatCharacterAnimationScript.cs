/*
 * Inherits all behavior of ZombieCoworkerPigCharacterAnimationScript unchanged and adds no
 * members.
 */
using UnityEngine;
using UnityEngine.Events;
using SolratroAdventure;

public class ZombieCoworkerGoatCharacterAnimationScript : ZombieCoworkerPigCharacterAnimationScript
{
}
