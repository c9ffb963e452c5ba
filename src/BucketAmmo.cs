/*
 * Bucket ammo's reaction to being struck: it plays its hit animation and has the bucket weapon
 * script set its horizontal velocity from the striker. It then turns off the weapon's colliders
 * and spawns a centered strike effect from the first hit effect prefab, lit by that prefab's
 * light.
 */
using UnityEngine;

public class BucketAmmo : BaseAmmo
{
    [Header ("--------------武器辅助脚本模组--------------------")]
    [SerializeField]
    private BucketWeaponScript _bucketWeaponScript;
    private HitScriptOption _hitScriptOption;

    public override void HurtCollider(GameObject otherGameObject)
    {
        animator.Play("Bucket_Hit");
        print("桶被击打了");
        _bucketWeaponScript.SetObjectVelocityX(this.gameObject, otherGameObject);
        _bucketWeaponScript.CancelAllCollider();
        // Only the center flag of the option is set before the spawn.
        _hitScriptOption.hitEffectPositionCenter = true;
        Singleton<StrikeFXPoolSpawner>.Instance.Spawn(_bucketWeaponScript.hitEffects[0].GetComponent<Animator>().runtimeAnimatorController, otherGameObject,
                this.gameObject,
                _hitScriptOption, GetLight2D(_bucketWeaponScript.hitEffects[0]));
    }

    public override void PlayerHitDestorySound()
    {
        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(baseWeaponScript.destorySound[0]);
    }

    protected UnityEngine.Rendering.Universal.Light2D GetLight2D(GameObject gameObject)
    {
        // The effect prefab needs a child named Light that carries a Light2D.
        return gameObject.transform.Find("Light").GetComponent<UnityEngine.Rendering.Universal.Light2D>();
    }

}
