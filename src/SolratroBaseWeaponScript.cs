/*
 * Shared base for the character's weapons. It links a weapon object under the character to the
 * character's events, tracks the attack stage and slot, and supplies durability checks and damage
 * rules. CreateFun, called from each weapon's Start, finds the character two levels up, subscribes
 * every handler and sets the slot's animation index. RemoveFun or RemoveAndNoWeapon undo the
 * subscriptions and set the slot state to Null. Subclasses override the empty handlers and
 * Recover0, and talk to their animation scripts by writing CharacterStates into
 * character.WeaponState at weaponAnimID.
 */
using UnityEngine;
using SolratroAdventure;

public class SolratroBaseWeaponScript : BaseWeaponScript
{
    #region 属性

    [SerializeField] protected Character character;
    /// <summary>
    /// Main or sub slot. It chooses weaponAnimID, and which UI entry and character slot are cleared
    /// on removal.
    /// </summary>
    [SerializeField] protected WeaponMainAndSub weaponMainAndSub;
    /// <summary>
    /// Component on the character holding the last weapon name used; it is compared with weaponName
    /// to decide whether the animator needs handing over.
    /// </summary>
    [SerializeField] protected IWeaponUseName weaponUseName; // 人物武器使用的名字
    [SerializeField] protected string weaponName; // 武器名字 
    /// <summary>
    /// Index into character.WeaponState that both this script and its animation script read.
    /// </summary>
    [SerializeField] protected int weaponAnimID; //武器的动画参数
    /// <summary>
    /// Subclasses use 0 for idle and 1 for an attack in progress.
    /// </summary>
    [SerializeField] protected int part; //攻击阶段
    protected bool isCanAttack = true;
    // 属性
    public WeaponMainAndSub GetWeaponMainAndSub
    {
        get => weaponMainAndSub;
    }
    // 属性
    public int WeaponAnimID
    {
        get => weaponAnimID;
    }
    // 属性
    public Character Character
    {
        get => character;
    }
    #endregion
    #region 生命周期方法

    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
        AutoNoAttackState();
    }
    protected virtual bool AttackCondition()
    {
        // A blocking crouch collider disables attacks before durability is even considered.
        if (character.CrouchUpColliderCollider)
        {
            return false;
        }
        if (Durability > 0)
        {
            return true;
        }
        return false;
    }
    #endregion
    #region 实例化初始化取消方法

    /// <summary>
    /// 挂载脚本时执行
    /// </summary>
    protected virtual void AddEventAttack()
    {
        // Subscribes only its own slot's handlers, unlike CreateFun, which subscribes the handlers
        // of both slots.
        switch (weaponMainAndSub)
        {
            case WeaponMainAndSub.Main:
                character.eventAttack += Attack;
                character.eventAttackPress += AttackPress;
                character.eventAttackReleased += AttackReleased;
                break;
            case WeaponMainAndSub.Sub:
                character.eventSubAttack += SubAttack;
                character.eventSubAttackReleased += SubAttackReleased;
                break;
            default:
                print("1");
                break;
        }
    }
    /// <summary>
    /// 挂载脚本时执行
    /// </summary>
    protected virtual void CreateFun()
    {
        // Expects this object to sit under a child holding SolratroCharacterAnimationScript, which
        // itself sits under the Character; this animator becomes the active weapon animator at
        // once.
        transform.parent.GetComponent<SolratroCharacterAnimationScript>().Weapon = animator;
        character = transform.parent.parent.GetComponent<Character>();
        character.eventAttack += Attack;
        character.eventAttackPress += AttackPress;
        character.eventAttackReleased += AttackReleased;
        character.eventSubAttack += SubAttack;
        character.eventSubAttackReleased += SubAttackReleased;
        character.eventOnGround += OnGround;
        character.eventJump += Jump;
        character.eventCancelJump += CancelJump;
        character.eventClimb += Climb;
        character.eventFloat += Float;
        character.eventCancelFloat += CancelFloat;
        character.eventHurt += Hurt;
        // A negative x scale mirrors the weapon horizontally.
        transform.localScale = new Vector3(-1, 1, 1);
        // Must be fetched before SetLastWeaponName, which writes this weapon's name through it.
        weaponUseName = character.GetComponent<IWeaponUseName>();
        SetLastWeaponName();
        SetWeaponAnimID();
        SetImageAndAnimator();
    }
    //移除脚本时执行
    public void RemoveFun()
    {
        // Undoes every subscription made by CreateFun and marks the slot Null so its animation
        // state is cleared; the game object itself is kept.
        character.eventAttack -= Attack;
        character.eventAttackPress -= AttackPress;
        character.eventAttackReleased -= AttackReleased;
        character.eventOnGround -= OnGround;
        character.eventJump -= Jump;
        character.eventCancelJump -= CancelJump;
        character.eventClimb -= Climb;
        character.eventFloat -= Float;
        character.eventCancelFloat -= CancelFloat;
        character.eventHurt -= Hurt;
        character.eventSubAttack -= SubAttack;
        character.eventSubAttackReleased -= SubAttackReleased;
        character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Null;
    }

    //物品移除脚本时执行
    public void RemoveAndNoWeapon()
    {
        // The input handlers of both slots are removed, as CreateFun adds both, and only this
        // slot's UI entry is cleared.
        if (weaponMainAndSub == WeaponMainAndSub.Main)
        {
            character.eventAttack -= Attack;
            character.eventAttackPress -= AttackPress;
            character.eventAttackReleased -= AttackReleased;
            character.eventSubAttack -= SubAttack;
            character.eventSubAttackReleased -= SubAttackReleased;
            Singleton<UI_WeaponGroupScript>.Instance.mainWeaponObject.SetActive(false);
            Singleton<UI_WeaponGroupScript>.Instance.mainWeaponName = "";
            character.MainWeapon = null;
        }
        else if (weaponMainAndSub == WeaponMainAndSub.Sub)
        {
            character.eventSubAttack -= SubAttack;
            character.eventSubAttackPress -= SubAttackPress;
            character.eventSubAttackReleased -= SubAttackReleased;
            character.eventAttack -= Attack;
            character.eventAttackPress -= AttackPress;
            character.eventAttackReleased -= AttackReleased;
            Singleton<UI_WeaponGroupScript>.Instance.subWeaponObject.SetActive(false);
            Singleton<UI_WeaponGroupScript>.Instance.subWeaponName = "";
            character.SubWeapon = null;
        }

        character.eventOnGround -= OnGround;
        character.eventJump -= Jump;
        character.eventCancelJump -= CancelJump;
        character.eventClimb -= Climb;
        character.eventFloat -= Float;
        character.eventCancelFloat -= CancelFloat;
        character.eventHurt -= Hurt;
        character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Null;
        // Destruction is delayed 0.5 seconds; the handlers are already unsubscribed, so events
        // raised in the meantime no longer reach this weapon.
        Destroy(gameObject, 0.5f);
    }
    /// <summary>
    /// 受伤
    /// </summary>
    protected virtual void Hurt()
    {
    }
    /// <summary>
    /// 在地面执行
    /// </summary>
    protected virtual void OnGround()
    {
    }

    /// <summary>
    /// 跳跃执行
    /// </summary>
    protected virtual void Jump()
    {
    }

    /// <summary>
    /// 跳跃中执行
    /// </summary>
    protected virtual void Climb()
    {
    }
    /// <summary>
    /// 下落执行
    /// </summary>
    protected virtual void Float()
    {
    }
    /// <summary>
    /// 取消下落
    /// </summary>
    protected virtual void CancelFloat()
    {
    }
    /// <summary>
    /// 取消跳跃
    /// </summary>
    protected virtual void CancelJump()
    {
    }
    /// <summary>
    /// 主武器攻击松开按键时执行 
    /// </summary>
    protected virtual void AttackReleased()
    {
    }
    /// <summary>
    /// 副武器按下按键时执行
    /// </summary>
    protected virtual void SubAttack()
    {
    }//副武器按下时执行
    /// <summary>
    /// 副武器按住按键时执行 
    /// </summary>
    protected virtual void SubAttackPress()
    {
    }
    /// <summary>
    /// 副武器松开按键时执行 
    /// </summary>
    protected virtual void SubAttackReleased()
    {
    }
    #endregion

    #region 武器方法

    /// <summary>
    /// 通过状态中心检测是否为特殊被击飞状态
    /// </summary>
    /// <returns></returns>
    protected virtual bool DefeatCheck()
    {
        // True in every movement state except Defeat.
        return character.MovementState == CharacterStates.MovementStates.Defeat ? false : true;
    }
    /// <summary>
    /// 设置最后一件武器名字
    /// </summary>
    protected virtual void SetLastWeaponName()
    {
        weaponUseName.SetWeaponName(weaponName);
    }
    /// <summary>
    /// 获取该武器名字
    /// </summary>
    protected virtual string GetLastWeaponName()
    {
        return weaponUseName.GetWeaponName();
    }
    /// <summary>
    /// //此方法确定如果人物切武器时当该武器没有动画转化将不会使动画转化
    /// </summary>
    protected virtual void ChangedWeaponAnimation()
    {
        // Compares the last-used name with this weapon's before callers update it. The animator is
        // handed over only on a weapon switch, so repeated attacks with one weapon keep the
        // current one.
        if (weaponUseName.GetWeaponName() != weaponName)
        {
            transform.parent.GetComponent<SolratroCharacterAnimationScript>().Weapon = animator;
        }
    }
    /// <summary>
    /// 设置武器动画通讯
    /// </summary>
    private void SetWeaponAnimID()
    {
        // There is no default branch, so a slot value other than Main or Sub keeps weaponAnimID as
        // serialized.
        switch (weaponMainAndSub)
        {
            case WeaponMainAndSub.Main:
                weaponAnimID = 0;
                break;
            case WeaponMainAndSub.Sub:
                weaponAnimID = 1;
                break;
        }
    }
    /// <summary>
    /// 恢复正常的状态
    /// </summary>
    protected void RecoverCanAttack()
    {
        part = 0;
        isCanAttack = true;
    }
    /// <summary>
    ///自动变为无状态
    /// </summary>
    protected virtual void AutoNoAttackState() //攻击变为没有攻击
    {
        // Whenever called while this slot's state is NoAttack it runs Recover0, so Recover0
        // overrides can execute repeatedly while idle.
        if (character.WeaponState[weaponAnimID] == CharacterStates.MovementStates.NoAttack)
        {
            Recover0();
        }
    }
    /// <summary>
    /// 恢复初始状态
    /// </summary>
    protected virtual void Recover0()
    {
        // Only a used-up weapon (durability 0 or less) triggers the fallback. The main slot calls
        // AddMainAttackEvent(0) when the UI's defaultWeaponId is 0, and the sub slot just hides
        // its UI object.
        if (!DurabilityCheck())
        {
            if (weaponMainAndSub == WeaponMainAndSub.Main)
            {
                if (Singleton<UI_WeaponGroupScript>.Instance.defaultWeaponId == 0)
                {
                    Character.GetComponent<Character>().AddMainAttackEvent(0);
                }
            }
            else if (weaponMainAndSub == WeaponMainAndSub.Sub)
            {
                Singleton<UI_WeaponGroupScript>.Instance.subWeaponObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 当人物攻击判断武器损坏
    /// </summary>
    /// <returns></returns>
    protected virtual bool DurabilityCheck()
    {
        if (Durability <= 0)
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// 基础攻击
    /// </summary>
    public override int HitDamagePart1(int hitID)
    {
        // Part 1 ignores damageCountMode and always returns base damage after AddHitActonFun.
        print("基础攻击");
        AddHitActonFun();
        return _basedamage;
    }

    /// <summary>
    /// 复杂攻击2
    /// </summary>
    public override int HitDamagePart2(int hitID)
    {
        // Precision returns the item manager's multiplied value alone, without AddHitActonFun;
        // other modes call it and return base damage.
        if (damageCountMode == DamageCountMode.Precision)
        {
            print("复杂攻击");
            return character.characterItemManager.AttackMultiplicationDamageCount(_basedamage);
        }
        else
        {
            print("基础攻击");
            AddHitActonFun();
            return _basedamage;
        }
    }

    /// <summary>
    /// 复杂攻击3
    /// </summary>
    public override int HitDamagePart3(int hitID)
    {
        if (damageCountMode == DamageCountMode.Precision)
        {
            print("复杂攻击");
            // Precision adds the bonus to base damage, for example base 8 with bonus 2 gives 10;
            // other modes behave like part 1.
            return character.characterItemManager.AttackAdditionDamageCount(_basedamage) + _basedamage;
        }
        else
        {
            print("基础攻击");
            AddHitActonFun();
            return _basedamage;
        }
    }
    #endregion
}
