using UnityEngine;

public class BaseWeaponAnimationScript : CharacterAnimationScript
{
    [SerializeField] protected SolratroAdventure.CharacterStates.MovementStates weaponState;

    protected SolratroBaseWeaponScript solratroBaseWeaponScript;
    /// <summary>
    /// Must run before PlayAnim, which uses the baseAnimator set here. Character comes from the
    /// SolratroBaseWeaponScript on this object.
    /// </summary>
    protected void StartLoad()
    {
        solratroBaseWeaponScript = GetComponent<SolratroBaseWeaponScript>();
        character = solratroBaseWeaponScript.Character;
        baseAnimator = GetComponent<Animator>();
    }
    
    protected override void PlayAnim(string stringName)
    {
        baseAnimator.Play(stringName);
    }
}
