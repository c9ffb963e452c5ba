using SolratroAdventure;
using UnityEngine;

/// <summary>
/// The thrown cup: a child of the cup weapon that CupWeaponScript.ThrowCup switches on. It leaves
/// the weapon (which is destroyed when the swing ends), flies the way the character faces and
/// breaks on the ground (layer 3) or on a hit, through the HitScript on its hitbox. Damage works
/// as for the character's own weapons, with the character's item manager in Precision mode.
/// </summary>
public class ThrowCupWeaponScript : BaseWeaponScript
{
    [SerializeField] private Character character;

    [SerializeField] private Rigidbody2D rigidbody2D;

    /// <summary>
    /// Launch velocity for a throw to the right; x is mirrored when the character faces left.
    /// </summary>
    [SerializeField] private Vector2 throwVelocity = new Vector2(15, 5);

    [SerializeField] private GameObject hitEffectObj;

    public Character SetCharacter
    {
        set => character = value;
    }

    private void Start()
    {
        transform.parent = null;
        rigidbody2D.velocity = new Vector2(throwVelocity.x * character.transform.localScale.x, throwVelocity.y);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 3)
        {
            Break();
        }
    }

    private void Break()
    {
        // The effect is unparented so it stays once the cup is destroyed.
        hitEffectObj.transform.parent = null;
        hitEffectObj.SetActive(true);
        Destroy(gameObject);
    }

    public override void HitEffect(int hitID, GameObject WeaponGameObject, GameObject otherGameObject, HitScriptOption setHitScriptOption)
    {
        base.HitEffect(hitID, WeaponGameObject, otherGameObject, setHitScriptOption);
        Break();
    }

    public override void HitSound(int hitID)
    {
        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(hitSound[hitID]);
    }

    public override int HitDamagePart1(int hitID)
    {
        return _basedamage;
    }

    public override int HitDamagePart2(int hitID)
    {
        if (damageCountMode == DamageCountMode.Precision)
        {
            return character.characterItemManager.AttackMultiplicationDamageCount(_basedamage);
        }
        return _basedamage;
    }

    public override int HitDamagePart3(int hitID)
    {
        if (damageCountMode == DamageCountMode.Precision)
        {
            return character.characterItemManager.AttackAdditionDamageCount(_basedamage) + _basedamage;
        }
        return _basedamage;
    }
}
