/*
 * Each frame compares the character's weapon state in this weapon's animation slot with the cached
 * state and calls PlayAnim only when it changes.
 */
using UnityEngine;

[RequireComponent(typeof(BaguetteWeaponScript))]
public class BaguetteAnimationScript : BaseWeaponAnimationScript
{
    private void Start()
    {
        StartLoad();
    }

    private void Update()
    {
        if(weaponState != character.WeaponState[solratroBaseWeaponScript.WeaponAnimID]) 
        {
            weaponState = character.WeaponState[solratroBaseWeaponScript.WeaponAnimID];
            PlayAnim(weaponState);
        }
    }
}
