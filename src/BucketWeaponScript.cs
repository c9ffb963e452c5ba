/*
 * Weapon behaviour for a bucket ammo. On a hit it replays the hit animation, calls
 * CancelAllCollider, knocks its parent ammo away from the struck object, then runs the base hit
 * handling. The three damage parts return base damage, and in Precision mode parts 2 and 3 go
 * through the owning ammo's item manager.
 */
using UnityEngine;

public class BucketWeaponScript : BaseWeaponScript {
    [SerializeField] private Animator anim;
    public override void WeaponHit() {
        print("书本打人");
    }

    public override void HitEffect(int hitID, GameObject WeaponGameObject, GameObject otherGameObject, HitScriptOption setHitScriptOption) {
        anim.Play("Bucket_Hit", 0, 0);
        base.CancelAllCollider();
        SetObjectVelocityX(WeaponGameObject, otherGameObject);
        
        base.HitEffect(hitID, WeaponGameObject, otherGameObject, setHitScriptOption);
    }

    public virtual void SetObjectVelocityX(GameObject WeaponGameObject, GameObject otherGameObject) {
        // Example: weapon at x 3 and struck object at x 1 give 2 > 0, so the parent moves right at
        // 5 with scale x 1; equal x takes the else branch. Vertical velocity is set to 0 either
        // way.
        Rigidbody2D rigidbody = transform.parent.transform.GetComponent<Rigidbody2D>();
        if (WeaponGameObject.transform.position.x - otherGameObject.transform.position.x > 0) {
            rigidbody.velocity = new Vector2(5, 0);
            transform.parent.localScale = new Vector3(1, 1, 1);
        } else {
            rigidbody.velocity = new Vector2(-5, 0);
            transform.parent.localScale = new Vector3(-1, 1, 1);
        }
    }

    public override void HitSound(int hitID) {
        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(hitSound[hitID]);
        print("书本攻击声音");
    }

    public override int HitDamagePart1(int hitID) {
        print("书本攻击1");
        print("基础攻击");
        return _basedamage;
    }

    public override int HitDamagePart2(int hitID) {
        print("书本攻击2");
        if(damageCountMode == DamageCountMode.Precision) {
            print("复杂攻击");
            return baseAmmo.characterItemManager.AttackMultiplicationDamageCount(_basedamage);
        } else {
            print("基础攻击");
            return _basedamage;
        }
    }

    public override int HitDamagePart3(int hitID) {
        print("书本攻击3");
        if(damageCountMode == DamageCountMode.Precision) {
            print("复杂攻击");
            // Example: base 4 with an addition count of 2 returns 6, while part 2 returns only the
            // multiplication result.
            return baseAmmo.characterItemManager.AttackAdditionDamageCount(_basedamage) + _basedamage;
        } else {
            print("基础攻击");
            return _basedamage;
        }
    }

    /// <summary>
    /// Looked up on every access. GetComponentInParent also checks this object, and the ammo's
    /// characterItemManager is the one its pool's OnGetPoolItem assigned.
    /// </summary>
    private BaseAmmo baseAmmo => GetComponentInParent<BaseAmmo>();
}
