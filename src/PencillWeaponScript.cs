/*
 * Implements a one-stage pencil attack with a standing or crouching variant. Attack sets part to 1
 * and writes Attack_P1 or Attack_P1_D into the movement state and this slot's weapon state.
 * _P1dRecover and _P1D_dRecover advance to the matching follow-up state only while part is still
 * 1. Climbing, landing, jumping from the ground and being hurt all go through Recover0, which
 * clears the attack and then lets the base class handle a worn-out weapon. Damage for the three
 * hit parts is computed here, two of them depending on the damage mode.
 */
using UnityEngine;
using SolratroAdventure;

/// <summary>
/// 铅笔
/// </summary>
public class PencillWeaponScript : SolratroBaseWeaponScript
{
    private void Start()
    {
        CreateFun();
    }
    private void Update()
    {
        animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
        RecoverAttack();
    }
    #region 状态恢复方法
    /// <summary>
    ///攻击后的状态恢复 
    /// </summary>
    private void RecoverAttack()
    {
        ClimbRecover();
    }
    #endregion
    /// <summary>
    /// 跳跃中执行
    /// </summary>
    private void ClimbRecover()
    {
        if (character.Climbing)
        {
            Recover0();
        }
    }

    #region 实例化初始化取消方法



    /// <summary>
    /// 受伤执行
    /// </summary>
    protected override void Hurt()
    {
        base.Hurt();
        Recover0();
    }

    /// <summary>
    /// 在地面执行
    /// </summary>
    protected override void OnGround()
    {
        // A standing attack still running on landing also sets the movement state back to Idle;
        // the crouching variant is not matched here. Recover0 follows in every case.
        if(character.WeaponState[weaponAnimID] == CharacterStates.MovementStates.Attack_P1)
        {
            character.MovementState = CharacterStates.MovementStates.Idle;
            character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.NoAttack;
        }
        Recover0();
    }

    /// <summary>
    /// 跳跃执行
    /// </summary>
    protected override void Jump()
    {
        if (character.Ground)
        {
            Recover0();
        }
    }
    /// <summary>
    /// 攻击
    /// </summary>
    public override void Attack()
    {
        // Unlike the pan there is no key-release gate: any call while idle, not climbing and with
        // durability left starts the attack.
        if(!character.Climbing && AttackCondition() && part == 0 && character.Attacking == false )
        {
            ChangedWeaponAnimation();
            SetLastWeaponName();
            spriteRenderer.enabled = true; 
            part = 1;
            character.Attacking = true;
            // CrouchCondition selects the crouching variant Attack_P1_D; otherwise the standing
            // Attack_P1 is used.
            if (!character.CrouchCondition())
            {
                print("铅笔站着攻击");
                character.MovementState = CharacterStates.MovementStates.Attack_P1;
                character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_P1;
            }
            else
            {
                character.MovementState = CharacterStates.MovementStates.Attack_P1_D;
                character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_P1_D;
            }
            Singleton<SoundEffectManager>.Instance.PlaySoundEffect(waveSound[0]);

        }
        if (character.Ground && part > 0)
        {
            character.AttackBanMove = true;
        }

    }
    /// <summary>
    /// Overrides the base check by dropping the crouch-collider test, so only durability above 0
    /// matters.
    /// </summary>
    protected override bool AttackCondition()
    {
        if (Durability > 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 攻击阶段恢复到没有武器阶段
    /// </summary>
    protected override void Recover0()
    {
        character.Attacking = false;
        character.AttackBanMove = false;
        spriteRenderer.enabled = false;
        character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.NoAttack;
        print("恢复");
        part = 0;
        // The fields are cleared first. base.Recover0 then checks durability and, if it is used
        // up, swaps in the default main attack or hides the sub-weapon UI.
        base.Recover0();
    }
    #region 动画设置过程方法
    private void _P1dRecover()
    {
        // The part check turns a late call after Recover0 (part back to 0) into a no-op, so it
        // cannot overwrite NoAttack.
        if (part == 1)
        {
            character.MovementState = CharacterStates.MovementStates.Attack_P1d;
            character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_P1d;
        }
    }
    private void _P1D_dRecover()
    {
        if (part == 1)
        {
            character.MovementState = CharacterStates.MovementStates.Attack_P1_D_d;
            character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_P1_D_d;
        }
    }
    #endregion
    #endregion

    #region 武器使用效果

    /// <summary>
    /// 武器碰到地面后特效
    /// </summary>
    public override void HitEffect(int hitID, GameObject WeaponGameObject, GameObject otherGameObject, HitScriptOption setHitScriptOption)
    {
        base.HitEffect(hitID, WeaponGameObject, otherGameObject, setHitScriptOption);
        print("面包攻击效果");
    }

    /// <summary>
    /// 攻击声音效果
    /// </summary>
    public override void HitSound(int hitID)
    {
        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(hitSound[hitID]);
        print("铅笔攻击声音");
    }

    /// <summary>
    /// 复杂攻击1
    /// </summary>
    public override int HitDamagePart1(int hitID)
    {
        // Returns base damage without the AddHitActonFun call that the base version makes.
        print("铅笔攻击1");
        print("基础攻击");
        return _basedamage;
    }

    /// <summary>
    /// 复杂攻击2
    /// </summary>
    public override int HitDamagePart2(int hitID)
    {
        print("铅笔攻击2");
        // Precision mode uses the item manager's multiplied value as the whole damage.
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

    /// <summary>
    /// 复杂攻击3
    /// </summary>
    public override int HitDamagePart3(int hitID)
    {
        print("铅笔攻击3");
        if (damageCountMode == DamageCountMode.Precision)
        {
            print("复杂攻击");
            // Precision mode adds the item manager's bonus on top of base damage: with _basedamage
            // 10 and a bonus of 3, the result is 13.
            return character.characterItemManager.AttackAdditionDamageCount(_basedamage) + _basedamage;
        }
        else
        {
            print("基础攻击");
            return _basedamage;
        }
    }
    #endregion

}
