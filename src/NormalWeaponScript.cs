/*
 * Weapon whose first damage stage is just the unmodified base damage.
 */
using UnityEngine;

public class NormalWeaponScript : BaseWeaponScript
{
    /// <summary>
    /// 击打伤害1阶段
    /// </summary>
    public override int HitDamagePart1(int hitID)
    {
        return _basedamage;
    }
}
