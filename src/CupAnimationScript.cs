/*
 * Each frame, caches the character's weapon state for this weapon's animation ID and plays the
 * matching animation only when that state changes.
 */
using UnityEngine;

public class CupAnimationScript : BaseWeaponAnimationScript
{
    private void Start()
    {
        StartLoad();
    }

    private void Update()
    {
        Updated();
    }

    /// <summary>
    /// Update delegates to this method.
    /// </summary>
    protected void Updated()
    {
        if (weaponState != character.WeaponState[solratroBaseWeaponScript.WeaponAnimID])
        {
            weaponState = character.WeaponState[solratroBaseWeaponScript.WeaponAnimID];
            PlayAnim(weaponState);
        }
    }
}
