/*
 * Per-hitbox relay between a collider and the weapon on targetScript. It forwards hit effects,
 * sounds and the three damage parts to that BaseWeaponScript using its configured IDs, scales
 * damage by damageMagnification, and runs extra callbacks on a hit. Weapon failures are mostly
 * swallowed so a hit still resolves, and a nonzero hitPauseTime briefly near-freezes game time.
 */
using SolratroAdventure;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class HitScript : MonoBehaviour
{
    [SerializeField]
    private float damageMagnification = 1;

    [SerializeField]
    private bool hitRotation = true;

    public GameObject targetScript;
    BaseWeaponScript weapon;

    [SerializeField]
    AttackTarget attackTarget;
    public AttackTarget AttackTarget
    { get => attackTarget; set => attackTarget = value; }

    [SerializeField]
    protected HitValueChanged hitValueChanged;

    [SerializeField]
    public DamageCountMode damageCountMode;

    [SerializeField]
    int hitModeID;

    [SerializeField]
    int hitSoundID;

    [SerializeField]
    int hitEffectID;

    [SerializeField]
    bool hitOffset;

    [SerializeField]
    bool hitEffectPositionCenter;

    [SerializeField]
    public float hitPauseTime;

    [SerializeField]
    bool isAmmoPrefab;
    [SerializeField]
    BaseAmmo baseAmmo;

    public UnityAction AttackFun;
    public UnityAction<SolratroAdventure.Character> AttackFun_Character;

    public bool OnlyHitAmmo;

    public GameObject colliderGameObject;

    void Start()
    {
        try
        {
            // Each lookup is wrapped on its own, so a missing targetScript leaves weapon null
            // and the serialized damageCountMode unchanged.
            weapon = targetScript.GetComponent<BaseWeaponScript>();
        }
        catch { }
        try
        {
            damageCountMode = targetScript.GetComponent<BaseWeaponScript>().damageCountMode;
        }
        catch { }
    }

    public void HitEffect(GameObject otherGameObject)
    {
        try
        {
            // Effects use hitModeID, as do the damage parts; sounds use hitSoundID.
            weapon.HitEffect(hitModeID, gameObject, otherGameObject, SetHitScriptOption());
        }
        catch
        {
        }
        // Ammo hitboxes also end their projectile; a coffee droplet, for example, destroys itself.
        if (isAmmoPrefab) baseAmmo.HurtCollider();
        if(hitPauseTime!=0)StartCoroutine(HitPauseTime(hitPauseTime));
    }

    public void FailHitEffect(GameObject otherGameObject) 
    {

    }

    private HitScriptOption hitScriptOption;
    private HitScriptOption SetHitScriptOption() 
    {
        // The stored option is refilled from the serialized flags before each use.
        hitScriptOption.hitRotation = hitRotation;
        hitScriptOption.hitOffset = hitOffset;
        hitScriptOption.hitEffectPositionCenter = hitEffectPositionCenter;
        return hitScriptOption;
    }

    public void JumpTread(float jumpTreadForce)
    {
        weapon.JumpTread(jumpTreadForce);
    }

    public void HitSound()
    {
        try
        {
            weapon.HitSound(hitSoundID);
        }
        catch
        {
        }

    }

    public void FailHitSound()
    {

    }

    public bool AttackMode_JumpTread;
    public bool AttackMode_BreakDefense;
    public bool AttackMode_RecoverAttackFullTime;

    public void AdditionalEffects(GameObject gameObject,Character character)
    {
        // Fires the plain callback and then the character callback, such as the knockback from
        // HitAddPropulsiveForceScript.
        AttackFun?.Invoke();

        AttackFun_Character?.Invoke(character);
    }

    public void FailAdditionalEffects(GameObject gameObject, Character character)
    {

    }

    public int HitDamagePart1()
    {
        try
        {
            // Casting truncates, so 3 damage at magnification 1.5 gives 4. With no weapon the
            // fallback is 1 × magnification, which is 1 at 1.5.
            return (int)(weapon.HitDamagePart1(hitModeID) * damageMagnification);
        }
        catch 
        {
            return (int)(1 * damageMagnification);
        }

    }

    public int HitDamagePart2()
    {
        // With no weapon parts 2 and 3 add nothing, as a weapon's own defaults do, so the hit
        // deals part 1's fallback alone.
        if (weapon == null) return 0;
        return(int)(weapon.HitDamagePart2(hitModeID) * damageMagnification);
    }
    public int HitDamagePart3()
    {
        if (weapon == null) return 0;
        return (int)(weapon.HitDamagePart3(hitModeID) * damageMagnification);
    }

    public IEnumerator HitPauseTime(float stopTime)
    {
        // stopTime counts frames at 60 per second, so 6 gives 0.1 s; WaitForSecondsRealtime still
        // elapses while time is near frozen.
        float hitPauseTime = stopTime / 60.0f;//帧数
        Time.timeScale = 0.001f;
        yield return new WaitForSecondsRealtime(hitPauseTime);
        // Time is restored to 1 only if nothing set it to 0 meanwhile, so a pause started during
        // the freeze is kept.
        if (Time.timeScale != 0)
        {
            Time.timeScale = 1;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Keeps only the most recent trigger contact.
        colliderGameObject = collision.gameObject;
    }
}
