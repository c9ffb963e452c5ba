/*
 * Pig enemy whose attack is a jump. Jump adds a horizontal push in the facing direction. On
 * landing, eventOnGround runs GroundTrigger, which stops the pig, sets Attacking, and switches to
 * Attack_A1d, or to Defeat if health is gone. The attack component later returns MovementState to
 * Idle. Hurt applies damage, stagger, super armor and death.
 */
using SolratroAdventure;
using UnityEngine;

public class ZombieCoworkerPig : Character
{
    [SerializeField] protected float jumpRange;
    /// <summary>
    /// Horizontal jump push currently in effect. VelocityX adds it to the velocity, and landing
    /// zeroes it.
    /// </summary>
    protected float _jumpRangeGo;

    [SerializeField] protected bool _TisJumping;
    public bool TJumping
    {
        get { return _TisJumping; }
        set { _TisJumping = value; }
    }

    void Start()
    {
        OnStartFun();
    }

    protected virtual void OnStartFun()
    {
        // Subscribed once in Start, so every later landing runs GroundTrigger.
        eventOnGround += GroundTrigger;
        print(gameObject.name);
    }

    /// <summary>
    /// 攻击
    /// </summary>
    protected override void Attack()
    {
        base.Attack();
        MovementState = CharacterStates.MovementStates.Attack_A1p;
        Attacking = true;
        // Only a grounded pig is stopped; an airborne pig keeps its speed.
        if (_isGround) { _moveSpeed = 0; }
    }

    protected virtual void GroundTrigger()
    {
        _jumpRangeGo = 0;
        _TisJumping = false;
        // A landing always enters an attacking state, even without a preceding attack. A pig with
        // no health lands into Defeat instead.
        Attacking = true;
        _moveSpeed = 0;
        if(HealthPoint> 0)
        {
            MovementState = CharacterStates.MovementStates.Attack_A1d;
        }
        else
        {
            MovementState = CharacterStates.MovementStates.Defeat;
        }
        
    }

    /// <summary>
    /// 站立
    /// </summary>
    public override void Idle()
    {
        base.Idle();
    }
    /// <summary>
    /// 当可以移动时
    /// MoveCondition()
    /// 移动
    /// </summary>
    public override void MoveMethod()
    {
        // While hurt, horizontal speed is forced to zero and base movement is skipped.
        if (_isHurt)
        {
            MoveSpeed = 0;
            return;
        }
        base.MoveMethod();
    }
    


    # region 受伤事件
    //AI受伤
    public override void Hurt(int damagePoint,CharacterHurtVaule characterHurtVaule)
    {
        HealthPoint -= damagePoint;
        base.Hurt();
        // Super armor skips the stagger only when the pig survives. For example, HP 3 hit for 5
        // with armor drops to -2, passes this check, and then dies below.
        if (!_isSuperArmor||_isSuperArmor&& HealthPoint <= 0)
        {
            if (HealthPoint > 0)
            {
                MovementState = CharacterStates.MovementStates.Hurt;
            }
            _isHurt = true;
            _isAttack = false;
            MoveSpeed = 0;
            // Horizontal velocity becomes exactly PropulsiveForce, and vertical velocity is kept.
            rigidbody2D.velocity = new Vector2(0 + PropulsiveForce, rigidbody2D.velocity.y);
            print("挨打了");
            _TisJumping = false;
        }
        
        if (HealthPoint <= 0)
        {
            Defeat();
            MovementState = CharacterStates.MovementStates.Defeat;
        }
    }
    
    protected override float VelocityX()
    {
        if (_isSprint)
        {
            // Sprint scales only the walk speed, not the jump push. Speed 2, multiple 1.5 and push
            // 4 give 7.
            return _moveSpeed * _springMultiple + _jumpRangeGo;
        }
        return _moveSpeed + _jumpRangeGo;
    }

    /// <summary>
    /// 如果可以跳跃就执行跳跃
    /// 执行跳跃后的函数eventJump()
    /// </summary>
    public override void Jump()
    {
        eventJump?.Invoke();//执行跳跃开始后的事件
        if (JumpCondition())
        {
            SolratroToolsAsync.Instance.SolratroWait(0.05f, () => { _isBanGroundCheck = false; });
            _TisJumping = true;
            // The facing sign sets the jump direction, so jumpRange 4 with scale -1 pushes at -4.
            _jumpRangeGo = jumpRange * transform.localScale.x;
            rigidbody2D.velocity = new Vector2(_jumpRangeGo, jumpForce);
            Ground = false;
            MovementState = CharacterStates.MovementStates.Jumping;
        }
    }

    protected override void JumpingCheck()
    {
        // An airborne pig that is attacking keeps its attack state. Otherwise rising shows
        // Jumping, and falling or zero vertical speed shows Dangling.
        if (!_isGround && !_isAttack)
        {
            if (rigidbody2D.velocity.y > 0)
            {
                MovementState = CharacterStates.MovementStates.Jumping;
            }
            else if (rigidbody2D.velocity.y <= 0)
            {
                MovementState = CharacterStates.MovementStates.Dangling;
            }
        }
    }

    /// <summary>
    /// 死亡
    /// 取消触发
    /// </summary>
    public override void Defeat()
    {
        _isLife = false;
        eventDefeat?.Invoke();
        CancelTrigger();
    }
    #endregion



    #region MoveContidion

    


    protected override bool MoveCondition()
    {
        if (!isClimb)
        {
            // When attacks ban movement, the pig may move only while airborne, and unless
            // crouch-moving is allowed, not in Crouching or Attack_A1d.
            if (!_isAttackBanMove || (_isAttackBanMove && !_isGround && (isCanCrouchMove || (!isCanCrouchMove && MovementState != CharacterStates.MovementStates.Crouching&& MovementState != CharacterStates.MovementStates.Attack_A1d))))
            {
                return true;
            }
        }
        return false;
    }
    #endregion


}
