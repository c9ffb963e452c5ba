/*
 * Weapon behaviour for a durian: the hit effect and hit sound only print, with no base handling,
 * and damage is worked out in three parts from base damage.
 */
using UnityEngine;

public class DurianWeaponScript : BaseWeaponScript {

    public override void WeaponHit() {
        print("书本打人");
    }

    public override void HitEffect(int hitID, GameObject WeaponGameObject, GameObject otherGameObject, HitScriptOption setHitScriptOption) {
        print("书本攻击效果");
    }

    public override void HitSound(int hitID) {
        print("书本攻击声音");
    }

    public override int HitDamagePart1(int hitID) {
        print("书本攻击1");
        print("基础攻击");
        return _basedamage;
    }

    public override int HitDamagePart2(int hitID) {
        print("书本攻击2");
        if (damageCountMode == DamageCountMode.Precision) {
            print("复杂攻击");
            // Precision mode hands the base damage to the owning ammo's item manager; any other
            // mode returns base damage unchanged.
            return baseAmmo.characterItemManager.AttackMultiplicationDamageCount(_basedamage);
        } else {
            print("基础攻击");
            return _basedamage;
        }
    }

    public override int HitDamagePart3(int hitID) {
        print("书本攻击3");
        if (damageCountMode == DamageCountMode.Precision) {
            print("复杂攻击");
            return baseAmmo.characterItemManager.AttackAdditionDamageCount(_basedamage) + _basedamage;
        } else {
            print("基础攻击");
            return _basedamage;
        }
    }

    /// <summary>
    /// Found anew on each access, searching this object and then its parents.
    /// </summary>
    private BaseAmmo baseAmmo => GetComponentInParent<BaseAmmo>();


}
