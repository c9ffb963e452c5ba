/*
 * Weapon behaviour for a dumbbell. A hit stops the parent DumbbellsAmmo through HurtCollider
 * without the base hit handling, and the sound only prints. The damage parts follow the same base
 * or Precision rules as the other weapon scripts.
 */
using UnityEngine;

public class DumbbellsWeaponScript : BaseWeaponScript {

    public override void WeaponHit() {
        print("书本打人");
    }

    public override void HitEffect(int hitID, GameObject WeaponGameObject, GameObject otherGameObject, HitScriptOption setHitScriptOption) {
        // The weapon object must be a direct child of the DumbbellsAmmo, because GetComponent runs
        // on the parent only.
        transform.parent.GetComponent<DumbbellsAmmo>().HurtCollider();
        print("哑铃攻击效果");
    }

    public override void HitSound(int hitID) {
        print("哑铃攻击声音");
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
            // Example: base 2 with an addition count of 3 returns 5.
            return baseAmmo.characterItemManager.AttackAdditionDamageCount(_basedamage) + _basedamage;
        } else {
            print("基础攻击");
            return _basedamage;
        }
    }

    private BaseAmmo baseAmmo => GetComponentInParent<BaseAmmo>();


}
