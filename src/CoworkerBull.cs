/*
 * Drives a bull enemy through a dash cycle. Attack starts a one-second Covert build-up, then
 * JerkingMotionRun accelerates the bull toward the side its target was on and calls Skid after two
 * seconds of running. The skid brakes the bull and ends in Idle once its velocity turns against
 * its facing. A catch area opened for the charge lets CoworkerBullCatchArea hand it an enemy-side
 * character, which SwitchCatchAnimator parents to the bull and releases on skid or hurt. States
 * take a normal or _Hurt variant depending on whether health is above half.
 */
using SolratroAdventure;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 牛牛实现
/// </summary>
public class CoworkerBull : Character, ISetCharacterTarget
{
    [Header("-----------脚本额外扩展-----------")]
    [SerializeField]
    protected GameObject _playerTarget;

    [SerializeField]
    protected bool isMoveingAndCatch; //是否移动的同时能够抓取

    /// <summary>
    /// 是否仅处于移动状态
    /// </summary>
    [SerializeField]
    protected bool isMoveing;

    //-1时代表左方向冲刺，1时代表右方向冲刺

    protected int jerkingDirection;

    /// <summary>
    /// Seconds spent in the current dash phase: it counts to 1 during Covert and is reset, then
    /// counts to 2 while running; the skid's end and Hurt reset it again.
    /// </summary>
    protected float jerkingKeepTime;
    /// <summary>
    /// Acceleration in units per second per second, added to MoveSpeed while running and taken away
    /// while skidding.
    /// </summary>
    [SerializeField] protected float cowSpeed = 1;

    //判断牛牛是否正在执行抓取任务
    [SerializeField]
    private bool _isCatching;

    [SerializeField]
    private SpriteRenderer[] animators; //猫身体 与碗身体状态变换

    [SerializeField]
    protected GameObject catchArea;//捕捉区域
    [SerializeField]
    public GameObject catchObject;

    [SerializeField]
    protected GameObject bullStep;//专属的脚步声
    [SerializeField]
    public SoundBarrierAnimatorCtroller soundBarrierAnimatorCtroller;

    [SerializeField]
    private GameObject skidSound;

    [SerializeField]
    private GameObject dropHairObj;
    [SerializeField] bool isDropHair;

    [SerializeField] protected BoxCollider2D characterFindTargetTrigger;
    //_isCatching得到返回值
    public bool Catching
    {
        get
        {
            return _isCatching;
        }
        set
        {
            _isCatching = value;
        }
    }
    private void Start()
    {
        OnStartFun();
    }

    protected override void UpdateFunc()
    {
        base.UpdateFunc();
        JerkingMotionRun();
        // The step sound's parent is detached in OnStartFun, so it has to be placed 0.56 units
        // above the bull by hand every frame.
        bullStep.transform.parent.transform.position = new Vector3(transform.position.x, transform.position.y + 0.56f, transform.position.z);
    }

    /// <summary>
    /// 切换Animator种类
    /// 切换捕猎对象
    /// </summary>
    /// <param name="_value"></param>
    /// <param name="_pGameObject"></param>
    public void SwitchCatchAnimator(bool _value, GameObject _pGameObject)
    {
        // true shows the first sprite renderer and false the second, so a catch (false) switches
        // the bull to its carrying look.
        _isCatching = _value;
        animators[0].enabled = _value;
        animators[1].enabled = !_value;
        // A new object is taken only when nothing is held. A call that passes the held object
        // itself goes to the release branch, and a call with nothing held and a null object
        // changes only the flag and the sprites.
        if (catchObject == null && _pGameObject != null)
        {
            catchObject = _pGameObject;
            CatchObjectSetActive(_value);
            catchObject.transform.parent = transform;
            // Flips the caught object's x scale and resets its y and z scale to 1, then moves it
            // to the bull's height while keeping its x and z.
            catchObject.transform.localScale = new Vector3(catchObject.transform.localScale.x * -1, 1, 1);
            catchArea.SetActive(false);
            catchObject.transform.position = new Vector3(catchObject.transform.position.x, transform.position.y, catchObject.transform.position.z);
        }
        else if (catchObject != null)
        {
            // Release path: the held object is told its capture is over when _value is true, or
            // that it is captured when _value is false, then it is unparented and forgotten.
            catchArea.SetActive(false);
            CatchObjectSetActive(_value);
            catchObject.transform.parent = null;
            catchObject = null;
        }
    }

    /// <summary>
    /// 抓取的物体执行方法
    /// </summary>
    /// <param name="_value"></param>
    public void CatchObjectSetActive(bool _value)
    {
        // true means the capture has ended, and false means the object has just been captured.
        if (_value)
        {
            catchObject.GetComponent<Character>().CharacterCapturOver();
        }
        else if (!_value)
        {
            catchObject.GetComponent<Character>().CharacterCaptured();
        }
    }


    /// <summary>
    /// 突进移动模式
    /// </summary>
    protected virtual void JerkingMotionRun()
    {
        // The build-up (Covert) lasts 1 s, as long as the sound barrier's delayed pre effect, and
        // then the dash starts.
        if (MovementState == CharacterStates.MovementStates.Covert_Low || MovementState == CharacterStates.MovementStates.Covert_High)
        {
            // Stays in Covert until one second has built up, which matches the one-second delay
            // before the sound barrier's pre animation.
            jerkingKeepTime += 1 * Time.deltaTime;
            if (jerkingKeepTime >= 1)
            {
                jerkingKeepTime = 0;
                // Multiplying by 1.0f makes the ratio floating-point even if both values are
                // integers. For example, 6 of 10 health gives 0.6 and Running, while 5 of 10 gives
                // exactly 0.5 and Running_Hurt.
                MovementState = HealthPoint * 1.0f / MaxHealthPoint > 0.5f ? CharacterStates.MovementStates.Running : CharacterStates.MovementStates.Running_Hurt;
            }
        }

        //当状态为跑
        if (MovementState == CharacterStates.MovementStates.Running || MovementState == CharacterStates.MovementStates.Running_Hurt)
        {
            
            //判断突进方向
            if(jerkingDirection == 0)
            { 
                //如果目标角色在左侧时
                if(_playerTarget.transform.position.x - transform.position.x < 0)
                {
                    // The direction is fixed once per dash, so a target that crosses over after
                    // the dash has started does not turn the bull around.
                    jerkingDirection = -1;
                }
                else
                {
                    jerkingDirection = 1;
                }
            }


            // With cowSpeed 1 at 60 frames per second, speed grows by about 0.0167 per frame and
            // is held between -BaseMoveSpeed and BaseMoveSpeed.
            MoveSpeed = Mathf.Clamp(MoveSpeed + cowSpeed * jerkingDirection * Time.deltaTime,-BaseMoveSpeed, BaseMoveSpeed);
            rigidbody2D.velocity = new Vector2(MoveSpeed, rigidbody2D.velocity.y);

            //关闭发现角色区域
            characterFindTargetTrigger.enabled = false;

            jerkingKeepTime  += 1 * Time.deltaTime;
            // jerkingKeepTime was reset on entering the run, so this fires after two seconds of
            // running; Skid changes the state, which keeps this block from running again.
            if(jerkingKeepTime >= 2)
            {
                Skid();
                //取消抓取状态
                catchArea.SetActive(false);
            }
            bullStep.SetActive(true);
        }
        else
        {
            bullStep.SetActive(false);

        }

        // Braking pushes MoveSpeed against the dash direction by cowSpeed per second until the
        // velocity sign disagrees with the x scale. For example, facing right (scale.x > 0), the
        // skid stops as soon as velocity.x drops below 0.
        if (MovementState == CharacterStates.MovementStates.SkidBack || MovementState == CharacterStates.MovementStates.SkidFront || MovementState == CharacterStates.MovementStates.SkidBack_Hurt || MovementState == CharacterStates.MovementStates.SkidFront_Hurt)
        {

            //精确刹车速度递减
            MoveSpeed +=  -cowSpeed * jerkingDirection * Time.deltaTime;
            rigidbody2D.velocity = new Vector2(MoveSpeed, rigidbody2D.velocity.y);

            //当刹车速度与face反向相反切与方向相反时
            if((transform.localScale.x < 0 && rigidbody2D.velocity.x > 0)  ||  (transform.localScale.x > 0 && rigidbody2D.velocity.x < 0))
            {
                // Ends the whole cycle: speed, direction and timer are cleared and target finding
                // is turned back on, so the next Attack starts fresh.
                MoveSpeed = 0;
                MovementState = HealthPoint * 1.0f / MaxHealthPoint > 0.5f ? CharacterStates.MovementStates.Idle : CharacterStates.MovementStates.Idle_Hurt;
                //结束攻击状态
                Attacking = false;
                characterFindTargetTrigger.enabled = true;
                jerkingDirection = 0;
                jerkingKeepTime = 0;
            }
        }
        
    }

    /// <summary>
    /// 急刹
    /// 模仿水枪的突刺运动
    /// </summary>
    protected void Skid()
    {
        // Only acts from a running state, so a call made while already skidding changes nothing.
        if (MovementState == CharacterStates.MovementStates.Running || MovementState == CharacterStates.MovementStates.Running_Hurt)
        {
            // Switches the colliders back before the state changes, which the override in
            // CoworkerBullY relies on because it only forwards calls made in a running state.
            AttackChanged(true);
            //刹车中时

            //慢跑中
            if (jerkingDirection < 0)
            {
                // Dashing left with the target still to the left gives SkidBack, and with the
                // target already passed on the right it gives SkidFront.
                if(_playerTarget.transform.position.x - transform.position.x < 0)
                {
                    MovementState = HealthPoint * 1.0f / MaxHealthPoint > 0.5f ? CharacterStates.MovementStates.SkidBack : CharacterStates.MovementStates.SkidBack_Hurt;
                }
                else
                {
                    MovementState = HealthPoint * 1.0f / MaxHealthPoint > 0.5f ? CharacterStates.MovementStates.SkidFront : CharacterStates.MovementStates.SkidFront_Hurt;
                }
            }
            //急跑中
            else
            {
                // Dashing right mirrors the left case: a target still ahead on the right gives
                // SkidBack, and a target passed on the left gives SkidFront.
                if (_playerTarget.transform.position.x - transform.position.x < 0)
                {
                    MovementState = HealthPoint * 1.0f / MaxHealthPoint > 0.5f ? CharacterStates.MovementStates.SkidFront : CharacterStates.MovementStates.SkidFront_Hurt;
                }
                else
                {
                    MovementState = HealthPoint * 1.0f / MaxHealthPoint > 0.5f ? CharacterStates.MovementStates.SkidBack : CharacterStates.MovementStates.SkidBack_Hurt;
                }
            }
            if (cancelCrouch != null)
            {
                // Passing the held object with true makes SwitchCatchAnimator take its release
                // branch, so anything carried is dropped at the skid.
                SwitchCatchAnimator(true, catchObject);
            }


            soundBarrierAnimatorCtroller.PlayEnd();
            Singleton<SoundEffectManager>.Instance.PlaySoundEffect(skidSound);
        }
    }

    protected virtual void OnStartFun()
    {
        // Detaches the step sound's parent from the bull, which is why UpdateFunc repositions it
        // every frame.
        bullStep.transform.parent.transform.parent = null;

    }


    
    public override void Idle()
    {
        base.Idle();

    }
    protected override void SetMovementStatesIdle()
    {
        MovementState = HealthPoint * 1.0f / MaxHealthPoint > 0.5f ? CharacterStates.MovementStates.Idle : CharacterStates.MovementStates.Idle_Hurt;
    }

    /// <summary>
    /// Left empty, so movement requests through this method do nothing; this class sets horizontal
    /// velocity only in JerkingMotionRun and Hurt.
    /// </summary>
    public override void Move(float speed)
    {
        
    }


     protected virtual void AttackChanged(bool _value)
    {
        // true activates the first attack collider and drops front resistance, and false activates
        // the second and resists front attacks, as Attack does for the charge.
        attackCollider2Ds[0].gameObject.SetActive(_value);
        attackCollider2Ds[1].gameObject.SetActive(!_value);
        //抗性变化
        hurtCollider2Ds[0].GetComponent<CharacterHurtScript>().resistFrontAttack = !_value;
    }
    protected override void Attack()
    {
        // Attacking stays true until the skid ends in Idle, which is what holds back the AI's
        // cooldown and its next Attack.
        Attacking = true;
        print("执行攻击" + _playerTarget);
        AttackMode();
        AttackChanged(false);

    }

    protected virtual void AttackMode()
    {
        // The same half-health rule decides between Covert_Low and Covert_High.
        MovementState = HealthPoint * 1.0f / MaxHealthPoint > 0.5f ? CharacterStates.MovementStates.Covert_Low : CharacterStates.MovementStates.Covert_High;
        //设置抓取区域
        catchArea.SetActive(true); //播放俯冲音效 
        soundBarrierAnimatorCtroller.PlayPre();
    }


    public override void Hurt(int damagePoint, CharacterHurtVaule characterHurtVaule)
    {
        // Damage is applied before any other check, so the half-health hair drop and the defeat
        // test below see the new value.
        HealthPoint -= damagePoint;
        base.Hurt();

        jerkingDirection = 0;
        jerkingKeepTime = 0;
        catchArea.SetActive(false);
        //开启寻找目标
        characterFindTargetTrigger.enabled = true;
        //取消突进动画
        soundBarrierAnimatorCtroller.PlayEnd();


        AttackChanged(true);
        // isDropHair makes the hair drop happen only the first time health falls to half or below.
        if (HealthPoint * 1.0f / MaxHealthPoint <= 0.5f)
        {
            if (!isDropHair)
                DropHair();

        }


        // With super armor, a hit only resets the dash; the stagger and knockback here happen only
        // without super armor or when the hit is fatal.
        if (!_isSuperArmor || HealthPoint <= 0)
        {
            //界定被击打后，被击退  普通攻击击退少许  重攻击要击退较远  不抓取跑速度会击退更远，移动时概率会被最远击退，且不抓取容易击飞，抓取状态 _isAttack = false并且状态机恢复正常
            //通过速度矢量最大距离判断是否打断抓取状态，或者取消抓取状态，重执行计划事件
            //造成硬直
            if (HealthPoint > 0)
            {
                MovementState = HealthPoint * 1.0f / MaxHealthPoint > 0.5f ? CharacterStates.MovementStates.Hurt : CharacterStates.MovementStates.Hurt_Hurt;
            }
            else
            {
                Defeat();
                MovementState = CharacterStates.MovementStates.Defeat;
            }
            _isHurt = true;
            _isAttack = false;
            MoveSpeed = 0;
            // Horizontal speed is replaced by PropulsiveForce alone, which gives the knockback
            // while the vertical speed is kept.
            rigidbody2D.velocity = new Vector2(0 + PropulsiveForce, rigidbody2D.velocity.y);

            //取消移动状态
            print("挨打了");
        }
        
        if (cancelCrouch != null)
        {
            // Releases a held object after the hurt, the same way Skid does.
            SwitchCatchAnimator(true, catchObject);
        }
    }

    private void DropHair()
    {
        isDropHair = true;
        //掉毛：隔两秒会掉一大块牛毛在地板上
        dropHairObj.SetActive(true);
    }
    public void SetCharacterTarget(GameObject target)
    {
        _playerTarget = target;
    }
    public override void Defeat()
    {
        // Marks the bull as dead before invoking the defeat listeners and cancelling triggers, so
        // the listeners already see it as not alive.
        _isLife = false;
        eventDefeat?.Invoke();
        CancelTrigger();
    }


    protected override void CancelTrigger()
    {
        // Also closes the catch area, so a defeated bull cannot grab anything.
        base.CancelTrigger();
        //触发碰撞也要执行
        catchArea.SetActive(false);
    }


    protected override float VelocityX()
    {
        // Checks run in order: holding an item gives 0, sprinting gives the boosted speed, a
        // strike keeps the rigidbody's own x velocity, and otherwise the move speed is used.
        if (_isGetItem)
        {
            return 0;
        }
        else if (_isSprint)
        {
            return _moveSpeed * _springMultiple;
        }
        else if (MovementState == CharacterStates.MovementStates.Strike || MovementState == CharacterStates.MovementStates.Strike_Hurt)
        {
            return rigidbody2D.velocity.x;
        }
        else
        {
            return _moveSpeed;
        }
    }

}
