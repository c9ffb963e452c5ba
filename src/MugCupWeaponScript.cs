/*
 * Weapon behaviour for a mug: a hit runs the base hit handling and then prints, the sound only
 * prints, and damage is worked out in three parts from base damage.
 */
using UnityEngine;

public class MugCupWeaponScript : BaseWeaponScript {

    public override void WeaponHit() {
        print("书本打人");
    }

    public override void HitEffect(int hitID, GameObject WeaponGameObject, GameObject otherGameObject, HitScriptOption setHitScriptOption) {
        base.HitEffect(hitID, WeaponGameObject, otherGameObject, setHitScriptOption);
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
            // Precision mode delegates to the owning ammo's item manager, which MugCupPool
            // assigned on Get.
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
            // Example: base 3 with an addition count of 1 gives 4.
            return baseAmmo.characterItemManager.AttackAdditionDamageCount(_basedamage) + _basedamage;
        } else {
            print("基础攻击");
            return _basedamage;
        }
    }

    private BaseAmmo baseAmmo => GetComponentInParent<BaseAmmo>();


}
