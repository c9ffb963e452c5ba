using UnityEngine;

public class BookWeaponScript : BaseWeaponScript
{
    /// <summary>
    /// The pooled ammo this weapon sits on (or under), which carries the thrower's item manager.
    /// </summary>
    BaseAmmo baseAmmo => GetComponentInParent<BaseAmmo>();

    /// <summary>
    /// 武器触碰
    /// </summary>
    public override void WeaponHit()
    {
        MonoBehaviour.print("书本打人");
    }

    /// <summary>
    /// 击打效果
    /// </summary>
    public override void HitEffect(int hitID, GameObject WeaponGameObject, GameObject otherGameObject, HitScriptOption setHitScriptOption)
    {
        MonoBehaviour.print("书本攻击效果");
    }

    /// <summary>
    /// 击打声音
    /// </summary>
    public override void HitSound(int hitID)
    {

        MonoBehaviour.print("书本攻击声音");
    }


    /// <summary>
    /// 击打伤害1阶段
    /// </summary>
    public override int HitDamagePart1(int hitID)
    {
        MonoBehaviour.print("书本攻击1");
        MonoBehaviour.print("基础攻击");
        return _basedamage;
    }

    /// <summary>
    /// 击打伤害2阶段
    /// </summary>
    /// <returns></returns>
    public override int HitDamagePart2(int hitID)
    {
        MonoBehaviour.print("书本攻击2");
        // Precision mode multiplies base damage through the item manager; other modes return base
        // damage.
        if (damageCountMode == DamageCountMode.Precision)
        {
            MonoBehaviour.print("复杂攻击");
            return baseAmmo.characterItemManager.AttackMultiplicationDamageCount(_basedamage);
        }
        else
        {
            MonoBehaviour.print("基础攻击");
            return _basedamage;
        }

    }

    /// <summary>
    /// 击打伤害3阶段
    /// </summary>
    /// <returns></returns>
    public override int HitDamagePart3(int hitID)
    {
        MonoBehaviour.print("书本攻击3");
        if (damageCountMode == DamageCountMode.Precision)
        {
            MonoBehaviour.print("复杂攻击");
            // Adds the item bonus on top of base damage, for example 10 base plus 4 bonus gives
            // 14.
            return baseAmmo.characterItemManager.AttackAdditionDamageCount(_basedamage) + _basedamage;
        }
        else
        {
            MonoBehaviour.print("基础攻击");
            return _basedamage;
        }
    }


}
