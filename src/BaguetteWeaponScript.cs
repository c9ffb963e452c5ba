/*
 * Runs the baguette's three-step ground combo as a state machine on part, which drives both the
 * character's movement state and its weapon-animation slot. Attack starts step one. A fresh press
 * during a step's clip only buffers isPushAttackKey, and the _A…Recover methods then either move
 * to the next step or play that step's d variant and reset through Recover0. wasReleasedThisFrame
 * is set in Update when the key is released, so each step needs a new press. Landing, jumping from
 * the ground, climbing and getting hurt all reset the combo.
 */
using SolratroAdventure;
using UnityEngine;

public class BaguetteWeaponScript : SolratroBaseWeaponScript
{
    /// <summary>
    /// Buffered request for the next combo step, set by a press during a step and consumed by the
    /// matching _A…Recover method.
    /// </summary>
    [SerializeField]
    bool isPushAttackKey;

    /// <summary>
    /// True once the attack key has been released since the last consumed press; it starts true so
    /// the first press can attack.
    /// </summary>
    [SerializeField]
    bool wasReleasedThisFrame = true;

    void Awake()
    {

    }

    private void Start()
    {
        CreateFun();
    }

    void Update()
    {
        // Cached every frame so Attack and FixedRecoverAttack_A1 read the current layer-0 clip
        // progress.
        animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
        RecoverAttack();
    }

    void LateUpdate()
    {

    }

    void RecoverAttack()
    {
        ClimbRecover();
        if (Singleton<SolratroInput>.Instance.AttackKeyUp())
        {
            wasReleasedThisFrame = true;
        }
    }

    void FixedRecoverAttack_A1() 
    {
        // Resets once the first clip has run 5% past its end (normalized time 1.05) without the
        // combo having moved to step two.
        if (animatorStateInfo.IsName("Attack_A1") && animatorStateInfo.normalizedTime > 1.05f && part != 2) 
        {
            Recover0();
            print("重置了F");
        }
    }

    protected override void OnGround() 
    {
        if (character.WeaponState[weaponAnimID] == CharacterStates.MovementStates.Attack_A1) //碰到地面时和空中的时候，播放一段不同的动画
        {
            character.MovementState = CharacterStates.MovementStates.Idle;
            character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.NoAttack;
        }
        // Only an airborne first swing is also forced back to Idle; every landing then clears the
        // combo through Recover0.
        Recover0();
    }

    protected override void Jump() 
    {
        // Only a jump that starts on the ground cancels the combo.
        if (character.Ground) 
        {
            Recover0();
        }
    }

    public override void AttackPress()
    { 
    }

    public override void Attack()
    {
        // Climbing or a failed AttackCondition blocks both starting a combo and buffering a step.
        if (character.Climbing || !AttackCondition()) return;
        if (part == 0 && wasReleasedThisFrame && !character.Attacking) //攻击1
        {
            // Step one needs no combo in progress, a fresh press and the character not already
            // attacking, so it can also start in the air; it records this weapon as the last one
            // used, which the later steps check.
            ChangedWeaponAnimation();
            SetLastWeaponName();
            spriteRenderer.enabled = true;
            part = 1;
            character.Attacking = true;
            character.MovementState = CharacterStates.MovementStates.Attack_A1;
            character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_A1;

            Singleton<SoundEffectManager>.Instance.PlaySoundEffect(waveSound[0]);

            WasReleasedThisFrameFalse();
        }
        else if (part == 1 && animatorStateInfo.normalizedTime > 0 && animatorStateInfo.normalizedTime <= 1 && character.Ground &&
           GetLastWeaponName()==weaponName) //攻击2 || 攻击2d 
        {
            // During step one, a press made on the ground inside the clip's first loop (normalized
            // time in (0, 1]), with this weapon last used, is only buffered; _A1Recover or
            // _A1dRecover acts on it.
            if (wasReleasedThisFrame)
            {
                isPushAttackKey = true;
                WasReleasedThisFrameFalse();
            }
        }
        else if (part == 2 && animatorStateInfo.normalizedTime > 0 && animatorStateInfo.normalizedTime <= 1 && character.Ground && GetLastWeaponName() == weaponName
            && wasReleasedThisFrame)
        {
            isPushAttackKey = true;//攻击3 || 攻击3d
            WasReleasedThisFrameFalse();
        }


        // While a grounded combo runs, movement is banned and the release flag is cleared on every
        // call, so a further press only counts after a release sets the flag true again.
        if (character.Ground && part > 0) 
        {
            character.AttackBanMove = true;
            WasReleasedThisFrameFalse();
        }
    }

    private void WasReleasedThisFrameFalse() 
    {
        wasReleasedThisFrame = false;
    }

    /// <summary>
    /// Returns every combo flag to its idle value and hides the weapon sprite; part 0 lets Attack
    /// start a new combo.
    /// </summary>
    protected override void Recover0()
    {
        character.Attacking = false;
        character.AttackBanMove = false;
        isPushAttackKey = false;
        spriteRenderer.enabled = false;
        character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.NoAttack;
        part = 0;
    }

    void _A1Recover()
    {
        // Nothing changes unless DefeatCheck passes. With a buffered press the combo moves to step
        // two; without one it moves to the A1d follow-through.
        if (DefeatCheck())
        {
            if (isPushAttackKey && part == 1)
            {
                part = 2;
                character.MovementState = CharacterStates.MovementStates.Attack_A2;
                character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_A2;
                isPushAttackKey = false;
                Singleton<SoundEffectManager>.Instance.PlaySoundEffect(waveSound[0]);
            }
            else if (part == 1 && !isPushAttackKey)
            {
                character.MovementState = CharacterStates.MovementStates.Attack_A1d;
                character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_A1d;
            }
        }
    }

    /// <summary>
    /// From the A1d follow-through a late buffered press can still reach step two; without one the
    /// combo ends.
    /// </summary>
    void _A1dRecover()
    {
        if (isPushAttackKey && part == 1)
        {
            part = 2;
            character.MovementState = CharacterStates.MovementStates.Attack_A2;
            character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_A2;
            isPushAttackKey = false;
            Singleton<SoundEffectManager>.Instance.PlaySoundEffect(waveSound[0]);
        }
        else if (part == 1 && !isPushAttackKey)
        {
            Recover0();
        }
    }

    void _A2Recover()
    {
        if (isPushAttackKey && part == 2)
        {
            part = 3;
            character.MovementState = CharacterStates.MovementStates.Attack_A3p;
            character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_A3p;

            isPushAttackKey = false;
            Singleton<SoundEffectManager>.Instance.PlaySoundEffect(waveSound[0]);
        }
        else if (part != 3 && !isPushAttackKey)
        {
            // Without a buffered press, step two falls to A2d, unless step three has already begun
            // (part 3).
            character.MovementState = CharacterStates.MovementStates.Attack_A2d;
            character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_A2d;
        }
    }

    void _A2dRecover()
    {
        if (isPushAttackKey && part == 2)
        {
            part = 3;
            character.MovementState = CharacterStates.MovementStates.Attack_A3p;
            character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_A3p;

            isPushAttackKey = false;
            Singleton<SoundEffectManager>.Instance.PlaySoundEffect(waveSound[0]);
        }
        else if (part != 3 && !isPushAttackKey)
        {
            Recover0();
        }
    }

    /// <summary>
    /// Step three runs A3p, then A3, then A3d with no input checks, and A3d ends the combo.
    /// </summary>
    void _A3pRecover()
    {
        character.MovementState = CharacterStates.MovementStates.Attack_A3;
        character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_A3;
    }

    void _A3Recover()
    {
        character.MovementState = CharacterStates.MovementStates.Attack_A3d;
        character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_A3d;
    }

    void _A3dRecover()
    {
        Recover0();
    }

    /// <summary>
    /// Called every frame from Update, so starting to climb cancels any combo.
    /// </summary>
    void ClimbRecover() 
    {
        if (character.Climbing) 
        {
            Recover0();
        }
    }

    protected override void Hurt()
    {
        base.Hurt();
        // Being hurt always ends the combo after the base reaction.
        Recover0();
    }
    public override void WeaponHit()
    {
        print("面包打人");
    }
    public override void HitEffect(int hitID, GameObject WeaponGameObject, GameObject otherGameObject, HitScriptOption setHitScriptOption)
    {
        base.HitEffect(hitID, WeaponGameObject, otherGameObject, setHitScriptOption);
        print("面包攻击效果");
    }
    public override void HitSound(int hitID)
    {
        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(hitSound[hitID]);
        print("面包攻击声音");
    }
    /// <summary>
    /// None of the three damage overrides call the base versions, so AddHitAction is not invoked
    /// for this weapon. Part 1 is the base damage in every mode.
    /// </summary>
    public override int HitDamagePart1(int hitID)
    {
        print("面包攻击1");
        print("基础攻击");
        return _basedamage;
    }
    public override int HitDamagePart2(int hitID)
    {
        print("面包攻击2");
        // In Precision mode, part 2 is the item manager's multiplied figure for the base damage.
        // In any other mode it repeats the base damage, so base 1 gives parts 1, 1 and 1.
        if (damageCountMode == DamageCountMode.Precision)
        {
            print("复杂攻击");
            return character.characterItemManager.AttackMultiplicationDamageCount(_basedamage);
        }
        else
        {
            print("基础攻击");
            return _basedamage;
        }
    }
    public override int HitDamagePart3(int hitID)
    {
        print("面包攻击3");
        if (damageCountMode == DamageCountMode.Precision)
        {
            print("复杂攻击");
            // In Precision mode, part 3 is the item manager's additive figure plus the base
            // damage, so 2 extra on base 1 gives 3.
            return character.characterItemManager.AttackAdditionDamageCount(_basedamage) + _basedamage;
        }
        else
        {
            print("基础攻击");
            return _basedamage;
        }
    }
}
