/*
 * Supplies the water-ball weapon's hit responses. The effect and strike callbacks only log, and
 * HitSound plays the clip for the hit. The three damage parts return the base damage, or in
 * Precision mode parts 2 and 3 route it through the owning ammo's character item manager.
 */
using SolratroAdventure;
using UnityEngine;

public class CoffeeWaterBallWeaponScript : BaseWeaponScript
{
    /// <summary>
    /// Looked up from the parents on every access, so the weapon must sit under a BaseAmmo object
    /// whenever Precision damage is computed.
    /// </summary>
    private BaseAmmo baseAmmo => GetComponentInParent<BaseAmmo>();

    public override void WeaponHit()
    {
        print("书本打人");
    }

    public override void HitEffect(int hitID, GameObject WeaponGameObject, GameObject otherGameObject, HitScriptOption setHitScriptOption)
    {
        print("水珠攻击效果");
    }

    public override void HitSound(int hitID)
    {
        SoundEffectManager.Instance.PlaySoundEffect(hitSound[hitID]);
        print("水珠攻击声音");
    }

    public override int HitDamagePart1(int hitID)
    {
        print("水珠攻击1");
        print("基础攻击");
        return _basedamage;
    }

    public override int HitDamagePart2(int hitID)
    {
        print("水珠攻击2");
        if (damageCountMode == DamageCountMode.Precision)
        {
            print("复杂攻击");
            return baseAmmo.characterItemManager.AttackMultiplicationDamageCount(_basedamage);
        }
        else
        {
            print("基础攻击");
            return _basedamage;
        }
    }

    public override int HitDamagePart3(int hitID)
    {
        print("水珠攻击3");
        if (damageCountMode == DamageCountMode.Precision)
        {
            print("复杂攻击");
            // Adds the bonus on top of the base damage: if AttackAdditionDamageCount returns 3 for
            // a base of 5, this part returns 8.
            return baseAmmo.characterItemManager.AttackAdditionDamageCount(_basedamage) + _basedamage;
        }
        else
        {
            print("基础攻击");
            return _basedamage;
        }
    }
}
