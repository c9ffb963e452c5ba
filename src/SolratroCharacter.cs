/*
 * Extends the shared Character with this character's own rules: climbing stamina, crouch hitbox
 * resizing, a short window that lets a sprint follow a jump, weapon swapping from
 * scriptable-object prefab tables, and a hurt and defeat flow. Stamina drains in FixedUpdate while
 * Climbing and refills when isGroundT runs. Update skips the base per-frame logic while hurt. A
 * hit picks a knockback state from the attacker's side and the character's facing, then disables
 * the hurt colliders and pushes the body. After 0.3 s it clears the hurt flag and starts an
 * invincibility window, and the colliders come back when that window ends. Most input overrides
 * call the base method and then raise the matching event.
 */
using UnityEngine;
using SolratroAdventure;
using static SolratroAdventure.CharacterStates;
using DG.Tweening;
using UnityEngine.SceneManagement;

/// <summary>
/// 这个脚本是一个Nell定制化脚本，这是Nell角色实现特殊玩法的脚本
/// </summary>
public class SolratroCharacter : Character
{
    //当攀爬时，角色会扣自己的体力，体力为0时，角色会掉落，下面的变量是记录体力值
    [SerializeField]
    private float holdingPowerCount;
    /// <summary>
    /// isGroundT copies this into holdingPowerCount. At 0.05 drained per fixed step, the default of
    /// 4 lasts 80 steps of climbing, or 1.6 s with a 0.02 s fixed step.
    /// </summary>
    [Header("----------Nell特殊模组----------")]
    //体力的最大值，角色落地时体力恢复到这个值
    [SerializeField]
    private float holdingPower = 4f;
    //角色受伤的时候开启无敌模式闪烁后结束，闪烁时间
    [SerializeField]
    private float invincibleTime = 1f;
    //下落速度限制
    public float dropSpeedLimit = -30f;

    //这里我使用主武器的预制体是否存在作为主武器和副武器是否创建和装备完成的条件，素材什么就直接创建个预制体存放素材就好了，这里我使用prefab直接全部丢进去
    [SerializeField]
    private WeaponScriptableObject[] weaponScriptableObject;

    /// <summary>
    /// 延迟冲刺跳的判定
    /// </summary>
    private bool _isSuccessJump;

    /// <summary>
    /// Found by name on the first capture and cached. It is detached from the character while the
    /// character is inactive.
    /// </summary>
    private GameObject wallColliderCheckObject;

    // Start is called before the first frame update
    void Start()
    {

    }

    protected override void AddEvent()
    {
        base.AddEvent();
    }

    /// <summary>
    /// 初始化冲刺尘土特效对象池
    /// </summary>
    protected override void AddPool()
    {
        // SprintSound spawns its dust effect from the pool initialized here.
        BasePoolSpawner<NormalFxEffectPool, BaseFXEffect, DashDustFxEffectPoolSpawner>.Instance.Initialization();
    }

    // Update is called once per frame
    void Update()
    {
        //这里只能让角色的受伤成立时设置一个代码控制这个Character的Idle等方法的运行，这样角色就会变成在移动时受伤
        //在Start里接收不到角色图片的委托，赋值的时候会报错说角色为空，所以只能这样写
        if (!_isHurt)
        {
            // While _isHurt is true, the base per-frame logic does not run at all. It resumes once
            // CancelCharaterHurtFun clears the flag.
            base.Update();
        }
        
       
    }

    private void FixedUpdate()
    {
        //检测时候满足了角色蹲的时候是否有障碍物压着的条件，满足就修改角色目前生命的大小
        CrouchGetItemFixed();
        // Runs once per physics step, so stamina drains by a fixed amount per step regardless of
        // frame rate.
        HoldingPowerCheck();
    }

    protected override void UpdateFunc()
    {
        base.UpdateFunc();

        // Clears the attack movement lock on every update in which the state allows movement.
        AttackBanMoveFixed();
        //将角色的下落速度限制在最低30，防止角色目前监测的物体因为Unity引擎的物理系统原因卡如地板之下
        DropSpeedLimits();
    }
    /// <summary>
    /// 攻击禁止移动的判断修正
    /// </summary>
    protected virtual void AttackBanMoveFixed()
    {
        // Any other state, such as climbing or a hurt state, leaves _isAttackBanMove as it is.
        if (MovementState == MovementStates.Idle || MovementState == MovementStates.Running || MovementState == MovementStates.Running_Hurt || MovementState == MovementStates.Dashing)
        {
            _isAttackBanMove = false;
        }
    }
    /// <summary>
    /// 蹲下拾取物品后的碰撞体修正
    /// </summary>
    void CrouchGetItemFixed()
    {
        if (MovementState == MovementStates.CrouchGetItem)
        {
            print("生效状态");
            // Uses the same crouched values as Crouch, but applies them on every physics step
            // while the state is CrouchGetItem.
            hurtCollider2Ds[0].offset = new Vector2(0.05f, -0.7f);
            ((BoxCollider2D)hurtCollider2Ds[0]).size = new Vector2(1.3f, 1f);//蹲下受击碰撞体大小修正

            collider2Ds[1].offset = new Vector2(0, -0.55f);//左右方踢墙壁射线检测
            //切换完状态后，判断接触地面的位置，确保只是在判断是不是软性地板的区域时满足蹲下拾取物品后的切换状态条件，防止刚切换状态就判断成在软性地板里
            Vector2[] vectors = new Vector2[3];
            // The points array is edited and assigned back, because the change only takes effect
            // through the setter. Only the third point's y changes: −0.8 when crouched and −1 when
            // standing.
            vectors = collider2Ds[1].GetComponent<EdgeCollider2D>().points;
            vectors[2] = new Vector2(collider2Ds[1].GetComponent<EdgeCollider2D>().points[2].x, -0.8f);
            collider2Ds[1].GetComponent<EdgeCollider2D>().points = vectors;
        }
    }

    /// <summary>
    /// 持续耐力检测
    /// </summary>
    void HoldingPowerCheck()
    {
        if (MovementState == MovementStates.Climbing)
        {
            // Stamina drains only in Climbing. Once it reaches 0, ClimbCheck moves the state to
            // ClimbingDrop.
            holdingPowerCount -= 0.05f;
        }
    }

    /// <summary>
    /// 待机修改
    /// </summary>
    public override void Idle()
    {
        //这里判断是角色正在向上移动的过程中是不是空中冲刺，如果是空中冲刺那么下一个动作就会停止，输入收到了影响，不让角色彻底停止，这个修复只影响向上的速度的修复，防止角色从冲刺的瞬间停止
        if(!IdleCondition() && rigidbody2D.velocity.y > 0 && MovementState == MovementStates.Dashing)
        {
            // When the Idle conditions fail during an upward dash, only the upward speed is zeroed
            // and the horizontal speed is kept.
            rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);
        }

        base.Idle();
        /// <summary>
        /// 这个判断是防止一种情况：
        /// 角色在爬墙状态的时候，当角色从Not isClimb状态之后会从攀爬状态或者准备爬墙状态之后冲刺后或者直接切换到idle切换状态，
        /// 下面的判断可以防止从攀爬或者爬墙的动作跳过Idle之后进入到Running状态，然后原地跑步，即使冲刺后切换到Idle，也被禁止原地跑步
        /// </summary>
        if (MovementState != MovementStates.ClimbPre)
        {
            // If base.Idle leaves the state at Climbing or ClimbingDrop, the climb flag is
            // cleared.
            if (MovementState == MovementStates.Climbing || MovementState == MovementStates.ClimbingDrop)
            {
                isClimb = false;
            }
        }

        
    }


    /// <summary>
    /// 蹲下
    /// </summary>
    public override void Crouch()
    {
        // The key is recorded as held whether or not the crouch actually takes effect.
        _crouchKey = true;
        //判断当前角色的脚上射线是不是碰到了软性地板，防止触发蹲下拾取
        if (CrouchCondition())
        {
            hurtCollider2Ds[0].offset = new Vector2(0.05f, -0.7f);
            ((BoxCollider2D)hurtCollider2Ds[0]).size = new Vector2(1.3f, 1f);//蹲下受击碰撞体大小修正
            collider2Ds[1].offset = new Vector2(0, -0.55f);//左右方踢墙壁射线检测
            //切换完状态后，判断接触地面的位置，确保只是在判断是不是软性地板的区域时满足蹲下拾取物品后的切换状态条件，防止刚切换状态就判断成在软性地板里
            Vector2[] vectors = new Vector2[3];
            vectors = collider2Ds[1].GetComponent<EdgeCollider2D>().points;
            vectors[2] = new Vector2(collider2Ds[1].GetComponent<EdgeCollider2D>().points[2].x, -0.8f);
            collider2Ds[1].GetComponent<EdgeCollider2D>().points = vectors;
        }
        else
        {
            // If crouching is refused and nothing blocks standing, the standing hitbox is
            // restored.
            if (!CrouchUpColliderCollider)
            {
                RecoverCancelCrouchVaule();
            }
        }
    }

    /// <summary>
    /// 蹲下复位值
    /// </summary>
    protected virtual void RecoverCancelCrouchVaule()
    {
        // Standing uses a 1.3 × 1.8 box centred at y −0.3, and crouching a 1.3 × 1 box at y −0.7.
        // Both boxes therefore have their bottom edge at y −1.2.
        hurtCollider2Ds[0].offset = new Vector2(0.05f, -0.3f);
        ((BoxCollider2D)hurtCollider2Ds[0]).size = new Vector2(1.3f, 1.8f);//站起受击碰撞体大小修正
        collider2Ds[1].offset = new Vector2(0, 0);//左右方踢墙壁射线检测
        Vector2[] vectors = new Vector2[3];
        vectors = collider2Ds[1].GetComponent<EdgeCollider2D>().points;
        vectors[2] = new Vector2(collider2Ds[1].GetComponent<EdgeCollider2D>().points[2].x, -1f);
        collider2Ds[1].GetComponent<EdgeCollider2D>().points = vectors;
    }

    /// <summary>
    /// 取消蹲下
    /// </summary>
    public override void CancelCrouch()
    {
        _crouchKey = false;
        //判断当前最右方的射线是不是碰到了地面，如果没碰到的话就会执行角色取消蹲下的代码
        if (!CrouchUpColliderCollider)
        {
            // If something is overhead, releasing the key keeps the crouched hitbox. A later call
            // made while the space is clear restores it.
            RecoverCancelCrouchVaule();
        }
    }

    /// <summary>
    /// 这里是是获取状态重置时需要重置的值的方法体，新增一个游戏内容时，重置时认为恢复部分数值的就修改这里的内容
    /// </summary>
    protected override void isGroundT()
    {
        // Landing refills climbing stamina to its maximum.
        holdingPowerCount = holdingPower;
    }

    /// <summary>
    /// 角色跳跃监测，当前脚本是在FixedUpdate中调用这个方法，所以有可能卡帧，要处理切换状态监测
    /// </summary>
    protected override bool JumpCondition()
    {
        // Returns true in any of three cases. The character is grounded with no attack lock and
        // nothing overhead, or double jump is enabled and not yet used, or it is climbing or
        // touching an air wall on either side.
        if ((!_isAttackBanMove && !CrouchUpColliderCollider && _isGround) || (_isDoubleJumpMode && !_isHasDoubleJump) || (isClimb || _isLeftAirWallJump || _isRightAirWallJump))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 双重跳跃的判定
    /// </summary>
    /// <returns></returns>
    protected override bool DoubleJumpCondition()
    {
        //判断二段跳是否开启，开启后才检测二段跳是不是在地面上，是不是在爬墙或者空中墙面跳的状态，后者状态的时候几都不能二段跳
        if (_isDoubleJumpMode && !_isGround && !isClimb && !_isLeftAirWallJump && !_isRightAirWallJump)
        {
            // Unlike JumpCondition, this ignores _isHasDoubleJump. It only requires the mode to be
            // on, the character to be airborne, and no wall contact.
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 攀爬判定，当判断到指定的条件时，会切换状态
    /// </summary>
    public override void ClimbCheck()
    {
        // ClimbPre is entered once per climb, because the check is skipped while the state is
        // already any of the three climb states.
        if (isClimb && MovementState != MovementStates.ClimbPre && MovementState != MovementStates.Climbing && MovementState != MovementStates.ClimbingDrop)
        {
            print(MovementState);
            MovementState = CharacterStates.MovementStates.ClimbPre;
            ClimbDirectionFixed();
        }
        else
        {
            // When stamina reaches 0 or below during Climbing, ClimbPreChanged switches the state
            // to ClimbingDrop.
            if (holdingPowerCount <= 0 && MovementState == MovementStates.Climbing)
            {
                ClimbPreChanged();
            }
        }
    }

    /// <summary>
    /// Stamina above 0 gives Climbing, otherwise ClimbingDrop. For example, 0.03 left drains to
    /// −0.02 on the next step, and the next check selects the drop.
    /// </summary>
    public void ClimbPreChanged()
    {
        if (holdingPowerCount > 0)
        {
            MovementState = MovementStates.Climbing;
        }
        else
        {
            if (holdingPowerCount <= 0)
            {
                MovementState = MovementStates.ClimbingDrop;
            }
        }
    }

    public void ClimbDirectionFixed()
    {
        if (isClimb)
        {
            // Faces the wall side: 1 if RightCollider is true, otherwise −1. Scale applies this
            // while climbing even when body rotation is banned.
            Scale(RightCollider == true ? 1 : -1);
        }
    }



    /// <summary>
    /// 角色朝向动作
    /// </summary>
    /// <param name="speed"></param>
    public override void Scale(float speed)
    {
        // Only the sign of speed matters. A positive value faces right (scale x of 1), and zero or
        // a negative value faces left (−1).
        if ((MoveCondition() && !_isBanRotationBody) || (_isBanRotationBody && isClimb))
        {
            transform.localScale = new Vector3(speed > 0 ? 1 : -1, 1, 1);
        }

        if (isClimb)
        {
            transform.localScale = new Vector3(speed > 0 ? 1 : -1, 1, 1);
        }
    }

    /// <summary>
    /// 添加主武器
    /// </summary>
    /// <param name="typeNumber"></param>
    public override void AddMainAttackEvent(int typeNumber)
    {
        // An existing main weapon is unhooked from its events, hidden at once, and destroyed half
        // a second later.
        if (mainWeapon != null)
        {
            mainWeapon.GetComponent<SolratroBaseWeaponScript>().RemoveFun();
            mainWeapon.SetActive(false);
            Destroy(mainWeapon.gameObject, 0.5f);
        }
        //增加主武器
        mainWeapon = Instantiate(weaponScriptableObject[0].weaponScriptableObject[typeNumber], transform.position, Quaternion.identity);
        mainWeapon.name = weaponScriptableObject[0].weaponScriptableObject[typeNumber].name;
        // Parented under the CharacterAnim child, so the weapon follows that object's transform.
        mainWeapon.transform.parent = transform.Find("CharacterAnim").transform;
        print("更换武器完成");
    }

    /// <summary>
    /// 添加副武器
    /// </summary>
    /// <param name="typeNumber"></param>
    public override void AddSubAttackEvent(int typeNumber)
    {
        if (subWeapon != null)
        {
            subWeapon.GetComponent<SolratroBaseWeaponScript>().RemoveFun();
            // The old sub weapon is destroyed without first being deactivated.
            Destroy(subWeapon.gameObject);
        }
        //增加副武器
        subWeapon = Instantiate(weaponScriptableObject[0].subWeaponScriptableObject[typeNumber], transform.position, Quaternion.identity);
        subWeapon.name = weaponScriptableObject[0].subWeaponScriptableObject[typeNumber].name;
        subWeapon.transform.parent = transform.Find("CharacterAnim").transform;
        
    }

    protected override void Attack()
    {
        // While _isGetItem is set, neither the base attack nor eventAttack runs.
        if (!_isGetItem)
        {
            base.Attack();
            eventAttack?.Invoke();
        }
        
    }

    protected override void MainAttackPress()
    {
        base.MainAttackPress();
        eventAttackPress?.Invoke();
    }

    protected override void MainAttackReleased()
    {
        base.MainAttackReleased();
        eventAttackReleased?.Invoke();
    }

    protected override void SubAttack()
    {
        base.SubAttack();
        eventSubAttack?.Invoke();
    }

    protected override void SubAttackPress()
    {
        base.SubAttackPress();
        eventSubAttackPress?.Invoke();
    }

    protected override void SubAttackReleased()
    {
        base.SubAttackReleased();
        eventSubAttackReleased?.Invoke();
    }

    protected override void Float()
    {
        base.Float();
        eventFloat?.Invoke();
    }

    protected override void CancelFloat()
    {
        base.CancelFloat();
        eventCancelFloat?.Invoke();
    }

    protected override void Sprint()
    {
        base.Sprint();
        //在释放冲刺时判断角色是不是在正好延迟冲刺的跳跃状态，如果满足那么解除冲刺参数的应用，然后触发冲刺的代码体，防止地面冲刺后进入后踏动作
        if (_isSuccessJump)
        {
            // Within the 0.1 s window opened by JumpPushLater, the sprint is applied at once
            // instead of being deferred.
            _isSprintLate = false;
            _isSprint = true;
        }
        print("延迟冲刺跳：" + _isSuccessJump.ToString());
        eventSprint?.Invoke();
    }

    protected override void SprintSound()
    {
        // Sound and dust play only while _isSprint is false. The dust's direction follows the sign
        // of localScale.x.
        if (!_isSprint)
        {
            //播放冲刺声音
            SoundEffectManager.Instance.PlaySoundEffect(dashSoundEffectGroup[0]);

            BasePoolSpawner<NormalFxEffectPool, BaseFXEffect, DashDustFxEffectPoolSpawner>.Instance.Spawn(transform.localScale.x > 0 ? 1 : -1, this.gameObject);
            print("播放冲刺的音效了");
        }
    }

    public override void JumpPushLater()
    {
        // Opens a 0.1 s window in which Sprint and RecoverNormal_SprintState treat the jump as a
        // delayed sprint jump.
        _isSuccessJump = true;
        SolratroToolsAsync.Instance.SolratroWait(0.1f, () =>
        {
            _isSuccessJump = false;
        });
    }

    protected override void RecoverNormal_SprintState()
    {
        // During that window a grounded reset is skipped, so the sprint stays active. Climbing
        // clears the sprint regardless of the window.
        if ((!_isSuccessJump && _isGround) || isClimb)//当上面的地面跳和空中跳的代码执行到这里之后，True的结果就不会被func执行，就等于这个跳跃判定是连续的
        {
            //地板上的冲刺无需设置禁止
            _isSprint = false;
        }
    }

    protected override void CancelSprint()
    {
        base.CancelSprint();
        eventCancelSprint?.Invoke();
    }

    public void CharacterHurt()
    {
        hurt.Invoke();
        print("玩家挨打了");
        // Stops horizontal motion and movement speed while keeping the vertical velocity.
        rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
        MoveSpeed = 0;
    }

    public override void Hurt(int damagePoint, SolratroAdventure.CharacterHurtVaule characterHurtVaule)
    {
       
        print("玩家承受了" + damagePoint);
        SoundEffectManager.Instance.PlaySoundEffect(_hurtCharacterSound[0]);
        // Health drops before the branch. For example, 3 health taking 3 damage ends at 0, which
        // leads to defeat rather than hurt.
        _healthPoint -= damagePoint;
        if (_healthPoint > 0)
        {
            StateToHurt(characterHurtVaule);
        }
        else if (_healthPoint <= 0)
        {
            StateToDefeat();
            eventDefeat?.Invoke();
        }
        //防止受伤的道具碰撞触发了上下道具和绳索爬梯的效果，受伤状态不设置这个就会和解除的条件矛盾
        if (_isHurt && !HurtStillClimbMode)
        {
            // Without HurtStillClimbMode, any hurt state ends the climb.
            isClimb = false;
        }
        // Runs on both the hurt and defeat paths.
        _isGetItem = false;//防止受伤和拾取动作冲突，强行解除拾取状态
    }

    void StateToHurt(SolratroAdventure.CharacterHurtVaule characterHurtVaule)
    {
        _isHurt = true;

        //判断做出向左飞出还是向右飞出
        if (transform.position.x > characterHurtVaule.transformPosition.position.x)
        {
            // The attacker is on the left here. Facing right gives the Back variants and facing
            // left the front ones; the other branch mirrors this.
            if (transform.localScale.x > 0)
            {
                // The ducking variants are chosen whenever CrouchCondition holds.
                if (!CrouchCondition())
                {
                    MovementState = CharacterStates.MovementStates.Hurt_Back;
                }
                else
                {
                    MovementState = CharacterStates.MovementStates.Hurt_Duck_Back;
                }
            }
            else
            {
                if (!CrouchCondition())
                {
                    MovementState = CharacterStates.MovementStates.Hurt;
                }
                else
                {
                    MovementState = CharacterStates.MovementStates.Hurt_Duck;
                }
            }
            print("攻击来源左侧");
        }
        else
        {
            if (transform.localScale.x > 0)
            {
                if (!CrouchCondition())
                {
                    MovementState = CharacterStates.MovementStates.Hurt;
                }
                else
                {
                    MovementState = CharacterStates.MovementStates.Hurt_Duck;
                }
            }
            else
            {
                if (!CrouchCondition())
                {
                    MovementState = CharacterStates.MovementStates.Hurt_Back;
                }
                else
                {
                    MovementState = CharacterStates.MovementStates.Hurt_Duck_Back;
                }
            }
            print("攻击来源右侧");
        }
        // The knockback is applied before eventHurt listeners are called.
        CharaterHurtFun();
        eventHurt?.Invoke();
    }

    void StateToDefeat()
    {
        _isLife = false;
        _isHurt = true;
        MovementState = CharacterStates.MovementStates.Defeat;
        // On defeat the body is launched upward at 10 with gravity scale 3, and every hurt and
        // body collider is disabled so it no longer collides.
        rigidbody2D.velocity = new Vector2(0, 10);
        rigidbody2D.gravityScale = 3;
        for (int i = 0; i < hurtCollider2Ds.Length; i++)
        {
            hurtCollider2Ds[i].enabled = false;
        }
        for (int i = 0; i < collider2Ds.Length; i++)
        {
            collider2Ds[i].enabled = false;
        }
    }

    /// <summary>
    /// 进行受伤的视觉效果方法
    /// </summary>
    void CharaterHurtFun()
    {

        // Hurt colliders stay off through the knockback and the invincibility window. Only
        // CancelInvincibleState turns them back on.
        for (int i = 0; i < hurtCollider2Ds.Length; i++)
        {
            hurtCollider2Ds[i].enabled = false;
        }
        int direction = 1;
        // Ducking states keep the default direction of 1.
        switch (MovementState)
        {
            case CharacterStates.MovementStates.Hurt:
                direction = 1;
                break;
            case CharacterStates.MovementStates.Hurt_Back:
                direction = -1;
                break;
        }
        //防止卡入破碎墙壁
        if (isClimb && !HurtStillClimbMode)
        {
            rigidbody2D.gravityScale = 8;
        }
        //角色受击动作
        rigidbody2D.velocity = new Vector2((Ground == true ? (CrouchCondition() ? 0 : 3) : (CrouchCondition() ? 0 : (isClimb && HurtStillClimbMode ? 0 : 6))) * -(transform.localScale.x * direction), Ground == true ? rigidbody2D.velocity.y : (isClimb && HurtStillClimbMode ? 0 : (isClimb && !HurtStillClimbMode ? rigidbody2D.velocity.y : 6)));
        // CancelHurtState cancels this call if it ends the hurt early.
        Invoke("CancelCharaterHurtFun", 0.3f);
    }

    /// <summary>
    /// 受伤结束后恢复可攻击状态
    /// </summary>
    void CancelCharaterHurtFun()
    {
        _isHurt = false;
        // Invincibility begins only after the knockback ends and lasts invincibleTime seconds.
        _isInvincible = true;
        SolratroToolsAsync.Instance.SolratroWait(invincibleTime, CancelInvincibleState);
        UseSlopeGravity = true;
    }

    /// <summary>
    /// 解除无敌状态
    /// </summary>
    //Invoke方法不能使用有参数的方法，只能使用无参数的方法
    void CancelInvincibleState()
    {
        for (int i = 0; i < hurtCollider2Ds.Length; i++)
        {
            // Re-enables every hurt collider that CharaterHurtFun or StateToDefeat turned off.
            hurtCollider2Ds[i].enabled = true;
        }
        _isInvincible = false;
    }

    /// <summary>
    /// 取消受伤状态
    /// </summary>
    public override void CancelHurtState()
    {
        //这里解除受伤状态，所以需要使用没跳跃时可以解除的条件，而不是没着陆时可以解除的条件
        if (_isHurt && JumpUpColliderCollider)
        {
            // The pending end of the knockback is stopped, so that CancelCharaterHurtFun runs only
            // once, here.
            CancelInvoke("CancelCharaterHurtFun");
            CancelCharaterHurtFun();

        }
    }

    /// <summary>
    /// 角色下落速度限制
    /// </summary>
    public void DropSpeedLimits()
    {
        // Caps only falling speed. For example, with the default limit a velocity of −42 becomes
        // −30, while upward velocity is untouched.
        if (rigidbody2D.velocity.y < dropSpeedLimit)
        {
            rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, dropSpeedLimit);
        }
    }

    /// <summary>
    /// 目前角色被捕获的方法，在外部脚本被调用
    /// </summary>
    public override void CharacterCaptured()
    {
        if (wallColliderCheckObject == null)
        {
            // Looked up only on the first capture and reused afterwards.
            wallColliderCheckObject = transform.Find("WallColliderCheck").gameObject;
        }
        // Detached before the character is deactivated, so this object is not deactivated along
        // with it.
        wallColliderCheckObject.transform.parent = null;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 角色被捕获结束的方法，在外部脚本被调用
    /// </summary>
    public override void CharacterCapturOver()
    {
        gameObject.SetActive(true);
        // Reattached and moved back to the character's origin.
        wallColliderCheckObject.transform.parent = transform;
        wallColliderCheckObject.transform.localPosition = new Vector3(0, 0, 0);
    }
}
