/*
 * Plays the pencil slot's animation. Each frame the character's state for this slot is compared
 * with the cached one and replayed on change.
 */
using UnityEngine;

public class PencillAnimationScript : BaseWeaponAnimationScript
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
