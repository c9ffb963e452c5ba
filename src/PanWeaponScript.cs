/*
 * Runs a single-stage melee attack for one weapon slot. Attack starts it by setting part to 1 and
 * writing Attack_A1 into the character's movement state and slot weapon state, which the paired
 * animation script then plays. A new swing needs the attack key to have been released since the
 * previous Attack call. Landing, jumping from the ground, climbing and being hurt all reset part,
 * the attacking flags and the slot state to NoAttack.
 */
using UnityEngine;
using Febucci.UI.Core.Parsing;
using SolratroAdventure;

public class PanWeaponScript : SolratroBaseWeaponScript
{
    #region 属性
    /// <summary>
    /// Set true when the attack key goes up in Update and cleared at the end of every Attack call,
    /// so holding the key cannot start a second swing.
    /// </summary>
    [SerializeField] private bool wasReleasedThisFrame=true; //是否松开了攻击键
    [SerializeField] private bool isPushAttackKey=false; //是否按下攻击键
    #endregion
    #region 生命周期方法
    private void Start()
    {
        CreateFun();
    }
    private void Update()
    {
        animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
        RecoverAttack();
    }
    #endregion
    #region 状态恢复方法
    /// <summary>
    ///攻击后的状态恢复 
    /// </summary>
    private void RecoverAttack()
    {
        ClimbRecover();
        if (Singleton<SolratroInput>.Instance.AttackKeyUp())
        {
            wasReleasedThisFrame = true;
        }
    }
    #endregion

    #region 实例化初始化取消方法
    /// <summary>
    /// 在地面执行
    /// </summary>
    protected override void OnGround()
    {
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
        if (!character.Climbing && AttackCondition())
        {
            // Starts only from part 0, with the key released since the last call and no attack
            // running. ChangedWeaponAnimation must come before SetLastWeaponName, because it
            // compares the stored name with this weapon's and the second call makes them equal.
            if (part == 0 && wasReleasedThisFrame && character.Attacking == false)
            {
                ChangedWeaponAnimation();
                SetLastWeaponName();
                spriteRenderer.enabled = true;
                part = 1;
                character.Attacking = true;
                character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_A1;
                character.MovementState = CharacterStates.MovementStates.Attack_A1;
                Singleton<SoundEffectManager>.Instance.PlaySoundEffect(waveSound[0]);
            }
            // Runs on every accepted call, including later presses during the swing, so movement
            // stays blocked while grounded.
            if (character.Ground && part > 0)
            {
                character.AttackBanMove = true;
            }
        }
        wasReleasedThisFrame = false;
    }
    /// <summary>
    /// 攻击第一段结束回到没有武器
    /// </summary>
    protected void _A1Recover()
    {
        character.MovementState = CharacterStates.MovementStates.Attack_A1d;
        character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_A1d;

    }
    /// <summary>
    /// 攻击阶段恢复到没有武器阶段
    /// </summary>
    protected override void Recover0()
    {
        // Replaces the base version without calling it, so the base durability check and fallback
        // do not run for this weapon; the sprite is hidden and the slot returns to NoAttack.
        part = 0;
        character.Attacking = false;
        character.AttackBanMove = false;
        isPushAttackKey = false;
        spriteRenderer.enabled = false;
        character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.NoAttack;
    }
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
    /// <summary>
    /// 受伤执行
    /// </summary>
    protected override void Hurt()
    {
        // Same reset as Recover0 except that the sprite stays enabled.
        base.Hurt();
        part = 0;
        character.Attacking = false;
        character.AttackBanMove = false;
        isPushAttackKey = false;
        character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.NoAttack;
    }
    #endregion
    #region 武器使用效果
    /// <summary>
    /// 攻击声音效果
    /// </summary>
    public override void HitSound(int hitID)
    {
        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(hitSound[hitID]);
        print("平底锅攻击声音");
    }
    #endregion
}
