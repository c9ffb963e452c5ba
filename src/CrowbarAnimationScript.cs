/*
 * Each frame, compares the cached state with the character's state for this weapon's animation ID
 * and plays the animation only when it changes.
 */
using UnityEngine;

[RequireComponent(typeof(CrowbarWeaponScript))]
public class CrowbarAnimationScript : BaseWeaponAnimationScript
{
    private void Start()
    {
        StartLoad();
    }

    private void Update()
    {
        if (weaponState != character.WeaponState[solratroBaseWeaponScript.WeaponAnimID])
        {
            weaponState = character.WeaponState[solratroBaseWeaponScript.WeaponAnimID];
            PlayAnim(weaponState);
        }
    }
}
