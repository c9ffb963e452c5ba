/*
 * Plays this weapon slot's animation. Each frame it compares the character's weapon state for the
 * slot with the last state seen, and replays whenever that state changes.
 */
using UnityEngine;
[RequireComponent(typeof(PanWeaponScript))]
public class PanAnimationScript : BaseWeaponAnimationScript
{
    #region 生命周期方法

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

    #endregion

    #region 动画状态方法

    #endregion

}
