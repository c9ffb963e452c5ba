/*
 * Drives a 2D platformer character: input arrives through public UnityAction fields, which Awake
 * wires to virtual handlers that write Rigidbody2D velocity and the shared MovementState. The
 * event* actions are raised from inside those handlers so other code can react. Every frame Update
 * runs a fixed sequence of jump-state, ground raycast, climb reset, gravity-scale, forced-move,
 * hurt and defeat steps, and FixedUpdate decays a horizontal push. A handful of shared flags
 * (_isGround, _isAttack, _isGetItem, _isSprint, isClimb, _crouchKey) gate nearly every transition,
 * and AnimatorAttackCheck freezes state changes while attacking or holding an item. Awake must run
 * before any handler because it fetches the Rigidbody2D and BoxCollider2D that almost every method
 * dereferences.
 */
using SolratroAdventure;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.TextCore.LowLevel;

namespace SolratroAdventure
{
    /// <summary>
    /// 角色的父类
    /// </summary>
    [SelectionBase]
    public class Character : MonoBehaviour, IWeaponUseName
    {
        #region 角色动画状态
        /// <summary>
        /// The single behaviour state that handlers overwrite and that most conditions
        /// (IdleCondition, CrouchCondition, SlopeGravity and others) read back.
        /// </summary>
        public CharacterStates.MovementStates MovementState;

        public CharacterStates.MovementStates[] WeaponState;
        #endregion

        #region 角色冲刺模式
        /// <summary>
        /// The sprint handlers only change sprint flags when this is Normal; in other modes only
        /// _sprintKey is tracked.
        /// </summary>
        public CharacterStates.DashMode DashMode;
        #endregion

        #region 角色功能开关

        /// <summary>
        /// Master switch for ClimbCheck(float): when false, the character never starts or releases
        /// a climb through that method.
        /// </summary>
        [Header("---------各种功能开关-----------")]
        [SerializeField]
        private bool isCanClimbing;
        /// <summary>
        /// When false, holding crouch on the ground makes Move zero the speed and force Crouching
        /// instead of CrouchMove; MoveCondition also reads it while movement is attack-banned.
        /// </summary>
        [SerializeField]
        protected bool isCanCrouchMove;
        //受伤状态下，是否允许继续攀爬（非必要禁止，不然受伤状态下进入攀爬状态派生状态很多）
        [SerializeField]
        private bool _isHurtStillClimb;

        #endregion

        #region 物理变量

        /// <summary>
        /// Assigned in Awake and used for every velocity and gravityScale write, so handlers
        /// invoked before Awake would hit a null reference.
        /// </summary>
        protected Rigidbody2D rigidbody2D;

        /// <summary>
        /// Mask passed to all five GroundCheck rays; only colliders on these layers can ground the
        /// character.
        /// </summary>
        [SerializeField]
        private LayerMask groundLayer;

        [SerializeField]
        public CharacterItemManager characterItemManager;

        /// <summary>
        /// Its size and offset place the ground-ray origins along the collider's bottom edge.
        /// </summary>
        private BoxCollider2D boxCollider2D;

        #endregion

        #region 角色碰撞状态

        /// <summary>
        /// Set true only by GroundCheck on an accepted hit; cleared by GroundCheck when no inner
        /// ray hits and by Jump the moment a jump starts.
        /// </summary>
        [SerializeField]
        protected bool _isGround;

        /// <summary>
        /// Wall-contact flags written from outside through the properties; ClimbCheck(float)
        /// combines each side's contact with its climbable flag.
        /// </summary>
        [SerializeField]
        private bool _isLeftCollider;
        [SerializeField]
        private bool _isRightCollider;
        /// <summary>
        /// When true, JumpCondition refuses jumps and Idle or Running requests are turned into
        /// Crouching or CrouchMove, so the character stays low under a ceiling.
        /// </summary>
        [SerializeField]
        private bool _isCrouchUpColliderCollider;

        /// <summary>
        /// When true, AlwaysMove cancels any forced left or right movement.
        /// </summary>
        [SerializeField]
        private bool _isJumpUpColliderCollider;

        [SerializeField]
        private bool _isLeftClimb;
        [SerializeField]
        private bool _isRightClimb;

        /// <summary>
        /// Length of each downward ground ray, 0.15 units by default.
        /// </summary>
        [Header("---------各种功能模块状态-----------")]
        [SerializeField]
        private float _groundCheckDistance = 0.15f;

        /// <summary>
        /// Set by ClimbCheck(float) when gripping a wall; cleared by CollidingWallCheck and
        /// ClimbCheck. While true, MoveCondition returns false, so horizontal input is ignored.
        /// </summary>
        [SerializeField]
        protected bool isClimb;

        /// <summary>
        /// Written from outside; when either is set and the character is airborne, Jump performs
        /// AirWallJump before the upward impulse.
        /// </summary>
        [SerializeField]
        protected bool _isLeftAirWallJump;
        [SerializeField]
        protected bool _isRightAirWallJump;

        /// <summary>
        /// Raised for 0.05 s by Jump so the rays that still touch the floor on take-off cannot
        /// re-ground the character; while set it also disables the slope freeze in SlopeGravity.
        /// </summary>
        protected bool _isBanGroundCheck;

        /// <summary>
        /// When true, MoveMethod skips the slope projection; on a grounded slope that leaves the
        /// velocity untouched.
        /// </summary>
        protected bool _isUpwardAttack;

        #endregion

        #region 角色受伤状态

        /// <summary>
        /// Blocks Idle's state change and, unless _isHurtStillClimb is set, releases the climb grip
        /// in SlopeGravity.
        /// </summary>
        [Header("-----------受伤模组-----------")]

        [SerializeField]
        protected bool _isHurt;
        [SerializeField]
        public GameObject [] _hurtCharacterSound;

        [SerializeField]
        protected bool _isSuperArmor;

        [SerializeField]
        protected bool _isInvincible;

        public DamageCountMode damageCountMode;

        #endregion

        #region  角色状态

        /// <summary>
        /// On the ground without crouch, selects Running (or CrouchMove under a ceiling) instead of
        /// Walking in MoveMovementState.
        /// </summary>
        [Header("--------状态机分析组------")]

        [SerializeField]
        protected bool _isOpenRunMode;

        /// <summary>
        /// Written from outside; MoveMethod projects horizontal speed along the negated
        /// _slopeNormalPerp, and SlopeGravity freezes idle bodies on a slope.
        /// </summary>
        [SerializeField]
        protected bool _isSlope;

        protected Vector2 _slopeNormalPerp;

        /// <summary>
        /// When true, AnimatorAttackCheck returns false, so most MovementState changes are skipped
        /// until CancelAttackState clears it.
        /// </summary>
        [SerializeField]
        protected bool _isAttack;

        /// <summary>
        /// Blocks jumping and ground movement; MoveCondition still allows some airborne steering.
        /// </summary>
        [SerializeField]
        protected bool _isAttackBanMove;

        /// <summary>
        /// Forced-movement flag and its countdown in seconds; AlwaysMove calls leftMove every frame
        /// until the countdown reaches zero.
        /// </summary>
        [SerializeField]
        protected bool _isAlwaysLeftMove;
        private float _alwaysLeftMoveTime;
        [SerializeField]
        protected bool _isAlwaysRightMove;
        private float _alwaysRightMoveTime;

        /// <summary>
        /// Cleared together with the attack flags by CancelAttackState.
        /// </summary>
        [SerializeField]
        protected bool _isBanRotationBody;

        /// <summary>
        /// When true, VelocityY caps falling speed at 1 unit per second.
        /// </summary>
        [SerializeField]
        protected bool _isDropFloat;

        /// <summary>
        /// While true, VelocityX multiplies speed by _springMultiple and MoveMovementState chooses
        /// Dashing on the ground.
        /// </summary>
        [SerializeField]
        protected bool _isSprint;
        /// <summary>
        /// Set when sprint is released in Normal mode; SprintRecover then clears _isSprint on the
        /// next landing, so a sprint released mid-air lasts until touchdown.
        /// </summary>
        protected bool _isSprintLate;
        /// <summary>
        /// True while the sprint input is held; JumpSprint reads it to resume sprinting when a jump
        /// is pressed.
        /// </summary>
        protected bool _sprintKey;

        /// <summary>
        /// While true, Move does nothing, VelocityX returns 0 and AnimatorAttackCheck blocks state
        /// changes; Hurt(int, ...) clears it.
        /// </summary>
        [SerializeField]
        protected bool _isGetItem;

        #endregion

        #region 监听器状态函数

        /// <summary>
        /// Input entry points, each bound to its handler in AddEvent; AlwaysMove invokes leftMove
        /// and rightMove without a null check, so AddEvent must have run first.
        /// </summary>
        public UnityAction leftMove;

        public UnityAction rightMove;

        public UnityAction idle;

        public UnityAction jump;

        public UnityAction cancelJump;

        public UnityAction crouch;

        public UnityAction cancelCrouch;

        [Header("----------Attack----------")]

        public UnityAction mainAttack;

        public UnityAction mainAttackPress;

        public UnityAction mainAttackReleased;

        public UnityAction subAttack;
        public UnityAction subAttackPress;

        public UnityAction subAttackReleased;

        public UnityAction _float;

        public UnityAction cancelFloat;

        public UnityAction sprint;

        public UnityAction cancelSprint;

        public UnityAction hurt;

        public UnityAction defeat;

        public UnityAction getItem;

        public UnityAction dropWeapon;

        public UnityAction cancelDropWeapon;

        public UnityAction enter;

        #endregion

        #region 事件恢复状态函数
        /// <summary>
        /// Notification hooks raised from inside the handlers (mostly before their own logic), so
        /// subscribers run even when the handler then refuses the action.
        /// </summary>
        [Header("-----------Events---------")]

        public UnityAction eventLeftMove;

        public UnityAction eventRightMove;

        public UnityAction eventIdle;

        /// <summary>
        /// Raised by GroundCheck only on the frame _isGround turns from false to true;
        /// AddSprintEvent subscribes SprintRecover here.
        /// </summary>
        public UnityAction eventOnGround;

        public UnityAction eventAttack;

        public UnityAction eventAttackPress;

        public UnityAction eventAttackReleased;

        public UnityAction eventSubAttack;
        public UnityAction eventSubAttackPress;

        public UnityAction eventSubAttackReleased;

        /// <summary>
        /// Raised at the start of every Jump call, before JumpCondition, so its subscribers
        /// (JumpSprint included) run even for refused jumps.
        /// </summary>
        public UnityAction eventJump;

        public UnityAction eventCancelJump;

        /// <summary>
        /// Raised by ClimbCheck(float) when a climb begins; RecoverNormal_SprintState is subscribed
        /// so grabbing a wall can end a sprint.
        /// </summary>
        public UnityAction eventClimb;

        public UnityAction eventFloat;

        public UnityAction eventCancelFloat;

        public UnityAction eventSprint;

        public UnityAction eventCancelSprint;

        public UnityAction eventHurt;

        public UnityAction eventDefeat;

        public UnityAction eventGetItem;

        /// <summary>
        /// Receives this character's GameObject when Enter runs.
        /// </summary>
        public UnityAction<GameObject> eventEnter;

        #endregion

        #region 角色操作状态

        /// <summary>
        /// Set by Crouch and cleared by CancelCrouch; Jump also clears it through CancelCrouch when
        /// it performs a normal jump.
        /// </summary>
        protected bool _crouchKey;

        public Rigidbody2D Rigidbody
        {
            get { return rigidbody2D; }
            set { rigidbody2D = value; }
        }


        public bool Climb
        {
            get { return isCanClimbing; }
            set { isCanClimbing = value; }
        }

        public bool HurtStillClimbMode 
        { 
            get { return _isHurtStillClimb; } 
            set { _isHurtStillClimb = value; }
        
        }

        public bool Ground
        {
            get { return _isGround; }
            set { _isGround = value; }
        }

        public bool LeftCollider
        {
            get { return _isLeftCollider; }
            set { _isLeftCollider = value; }
        }

        public bool RightCollider
        {
            get { return _isRightCollider; }
            set { _isRightCollider = value; }
        }

        public bool CrouchUpColliderCollider
        {
            get { return _isCrouchUpColliderCollider; }
            set { _isCrouchUpColliderCollider = value; }
        }

        public bool JumpUpColliderCollider
        {
            get { return _isJumpUpColliderCollider; }
            set { _isJumpUpColliderCollider = value; }
        }


        public bool LeftClimb
        {
            get { return _isLeftClimb; }
            set { _isLeftClimb = value; }
        }
        public bool RightClimb
        {
            get { return _isRightClimb; }
            set { _isRightClimb = value; }
        }

        /// <summary>
        /// Read-only view of isClimb; only ClimbCheck and CollidingWallCheck change it.
        /// </summary>
        public bool Climbing
        {
            get { return isClimb; }
        }

        public bool LeftAirWallJump
        {
            get { return _isLeftAirWallJump; }

            set { _isLeftAirWallJump = value; }
        }

        public bool RightAirWallJump
        {
            get { return _isRightAirWallJump; }

            set { _isRightAirWallJump = value; }
        }

        public bool BanGround
        {
            get { return _isBanGroundCheck; }
            set { _isBanGroundCheck = value; }
        }

        public bool UpwardAttack
        {
            get { return _isUpwardAttack; }
            set { _isUpwardAttack = value; }
        }

        public bool Hurting
        {
            get { return _isHurt; }
            set { _isHurt = value; }
        }

        public bool SuperArmor
        {
            get { return _isSuperArmor; }

            set { _isSuperArmor = value; }
        }

        public bool Invincible
        {
            get { return _isInvincible;}
        }

        /// <summary>
        /// Wraps _isLife; DefeatCheck needs it false before it sets the Defeat state.
        /// </summary>
        public bool Life
        {
            get { return _isLife; }
            set { _isLife = value; }
        }

        public bool Falling
        {
            get;
            set;
        }

        public bool ColliderResized
        {
            get; set;
        }

        public bool CollidingLeft
        {
            get; set;
        }

        public bool CollidingRight
        {
            get; set;
        }

        public bool CollidingAbove
        {
            get; set;
        }

        public bool CollidingBelow
        {
            get; set;
        }

        public bool OnAMovingPlatform
        {
            get; set;
        }

        public bool OpenRunMode
        {
            get { return _isOpenRunMode; }

            set { _isOpenRunMode = value; }
        }

        public bool Slope
        {
            get { return _isSlope; }

            set { _isSlope = value; }
        }

        public Vector2 SlopeNormalPerp
        {
            get { return _slopeNormalPerp; }

            set { _slopeNormalPerp = value; }
        }

        public bool Attacking
        {
            get { return _isAttack; }
            set { _isAttack = value; }
        }

        public bool AttackBanMove
        {
            get { return _isAttackBanMove; }
            set { _isAttackBanMove = value; }

        }

        public bool AlwaysLeftMove
        {
            get { return _isAlwaysLeftMove; }
            set { _isAlwaysLeftMove = value; }
        }

        public bool AlwaysRightMove
        {
            get { return _isAlwaysRightMove; }
            set { _isAlwaysRightMove = value; }
        }
        public bool BodyBanRotation
        {
            get { return _isBanRotationBody; }

            set { _isBanRotationBody = value; }
        }

        public bool DropFloat
        {
            get { return _isDropFloat; }

            set { _isDropFloat = value; }
        }

        public bool Sprinting
        {
            get { return _isSprint; }

            set { _isSprint = value; }
        }

        public bool GetItemState
        {
            get { return _isGetItem; }

            set { _isGetItem = value; }
        }

        public bool CrouchKey
        {
            get { return _crouchKey; }
        }

        public int HealthPoint
        {
            get { return _healthPoint; }

            set { _healthPoint = value; }
        }

        public int MaxHealthPoint
        {
            get { return _maxHealthPoint; }

            set { _maxHealthPoint = value; }
        }


        public int DefendPoint
        {
            get { return _defendPoint; }

            set { _defendPoint = value; }
        }


        /// <summary>
        /// Set by GroundCheck when the hit colliders pass both PlatformCheck tests and cleared when
        /// no inner ray hits; with crouch held, Jump then drops the character 0.5 units instead of
        /// jumping.
        /// </summary>
        [SerializeField]
        private bool _OnPlatform;
        [SerializeField]
        //角色防御点
        protected int _defendPoint;
        /// <summary>
        /// Enables one extra air jump; JumpCondition allows it while _isHasDoubleJump is false.
        /// </summary>
        [Header("用来判断当前是否可以进行二段跳的参数")]
        [SerializeField]
        //是否拥有二段跳
        protected bool _isDoubleJumpMode;
        /// <summary>
        /// Set when a jump starts in the air and reset by GroundCheck on each accepted landing,
        /// which limits air jumps to one per landing.
        /// </summary>
        [Header("当前是否已经进行过二段跳了")]
        [SerializeField]
        protected bool _isHasDoubleJump;
        
        public bool DoubleJumpMode
        {
            get { return _isDoubleJumpMode; }
            set { _isDoubleJumpMode = value; }
        }

        public bool DoubleJump
        {
            get { return _isHasDoubleJump; }
            set { _isHasDoubleJump = value; }
        }

        /// <summary>
        /// Signed horizontal speed (negative is left); Move sets it, crouch and ceiling rules
        /// divide it, and Idle resets it to 0.
        /// </summary>
        [SerializeField]
        //角色速度
        protected float _moveSpeed;

        #region 角色数值组

        /// <summary>
        /// Defeat sets this false; DefeatCheck only switches to Defeat once it is false and health
        /// is at or below zero.
        /// </summary>
        [SerializeField]
        //是否允许角色死亡
        protected bool _isLife = true;

        [Header("----------角色数值组------------")]
        [SerializeField]
        //角色血量
        protected int _healthPoint = 100;

        [SerializeField]
        //角色最大血量
        protected int _maxHealthPoint = 100;

        /// <summary>
        /// Written straight into the Y velocity by Jump instead of being applied as a force.
        /// </summary>
        [Header("角色跳跃力度")]
        [SerializeField]
        protected float jumpForce = 16f;
        /// <summary>
        /// Gravity scale chosen by SlopeGravity while airborne with vertical speed above -1, which
        /// covers the rise and the apex.
        /// </summary>
        [Header("角色跳跃上升的时候的重力")]
        [SerializeField]
        protected float jumpGravityUp = 3f;
        /// <summary>
        /// Gravity scale chosen once the fall is faster than 1 unit per second.
        /// </summary>
        [Header("角色跳跃下落的时候的重力")]
        [SerializeField]
        protected float jumpGravityDown = 5f;
        /// <summary>
        /// CancelJump multiplies upward speed by this, e.g. 16 × 0.3 = 4.8.
        /// </summary>
        [Header("角色松开跳跃的时候，跳跃力的减少")]

        [SerializeField]
        protected float jumpReduce = 0.3f;

        /// <summary>
        /// LeftMove and RightMove pass ±6 by default into Move.
        /// </summary>
        [SerializeField]
        //本派生类原始速度
        private float baseMoveSpeed = 6f;
        /// <summary>
        /// Divisor, not factor: a speed of 6 with the default 2 becomes 3 while crouch-moving.
        /// </summary>
        [SerializeField]
        //角色蹲伏下的速度减少的倍率
        protected float _crouchMultiple = 2f;

        /// <summary>
        /// VelocityX multiplies by this while sprinting, e.g. 6 × 2 = 12.
        /// </summary>
        [SerializeField]
        //角色冲刺的倍率
        protected float _springMultiple = 2f;

        [SerializeField]
        //角色的弹力
        protected float _elasticity = 6f;


        /// <summary>
        /// Horizontal push applied and decayed by PropulsiveForceRecude in each physics step.
        /// </summary>
        [SerializeField]
        //角色的受到的推力
        protected float _propulsiveForce;

        #endregion

        #region IWeaponUseName

        [Header("----------IWeaponUseName接口-----------")]

        [SerializeField]
        private string _weaponName;

        #endregion


        #region 碰撞模块检测

        /// <summary>
        /// Trigger colliders that CancelTrigger disables one by one.
        /// </summary>
        [Header("----------触发器碰撞体模块-----------")]
        //受击触发盒
        [SerializeField]
        public Collider2D[] hurtCollider2Ds;

        [SerializeField]
        //碰撞器
        protected Collider2D[] collider2Ds;

        //攻击触发盒
        [SerializeField]
        protected Collider2D[] attackCollider2Ds;

        #endregion

        /// <summary>
        /// When false, SlopeGravity returns at once and the Rigidbody2D keeps whatever gravity
        /// scale and vertical velocity it had.
        /// </summary>
        [SerializeField]
        private bool _isUseSlopeGravity = true;

        #endregion

        #region WWise模块

        /// <summary>
        /// When set, Jump plays jumpSound through SoundEffectManager on a normal (non-drop-through)
        /// jump.
        /// </summary>
        [Header("跳跃声音")]
        [SerializeField]
        private bool _isPlayJumpSound;

        [SerializeField]
        private GameObject jumpSound;

        [Header("冲刺声音")]

        [SerializeField]
        private bool _isPlayDashSound;

        [SerializeField]
        private GameObject dashSound;

        #endregion

        #region 角色技能模块

        [Header("------------------武器系统-------------------")]
        [SerializeField]
        protected GameObject mainWeapon;

        [SerializeField]
        protected GameObject subWeapon;

        [Header("------------------冲刺特效组-------------------")]

        [SerializeField]
        protected GameObject[] dashSoundEffectGroup;

        [SerializeField]
        protected PoolScriptableObject[] dashFX_EffectGroup;

        [Header("------------------脚步落地声-------------------")]

        [SerializeField]
        public FootStepSoundScriptableObject[] stepSoundGround;
        #endregion

        #region 角色行为状态

        /// <summary>
        /// Distance AirWallJump moves the character away from the wall before the jump, 0.3 by
        /// default.
        /// </summary>
        [SerializeField]
        protected float _airWallJumpDistance = 0.3f;

        //投技落下的时候，拿了一定的时候会放下的时间，属于蓄力
        private float _dropPreTime;

        

        // 角色被销毁时间时间控制
        [SerializeField]
        private float destoryTime = 3f;

        #endregion

        public float BaseMoveSpeed
        {
            get { return baseMoveSpeed; }
        }

        public float MoveSpeed
        {
            get { return _moveSpeed; }

            set { _moveSpeed = value; }
        }

        public float CrouchMultiple
        {
            get { return _crouchMultiple; }

            set { _crouchMultiple = value; }
        }

        public float SpringMultiple
        {
            get { return _springMultiple; }

            set { _springMultiple = value; }
        }

        public float Elasticity
        {
            get { return _elasticity; }

            set { _elasticity = value; }
        }

        public float PropulsiveForce 
        {
            get { return _propulsiveForce; }

            set { _propulsiveForce = value; }
        }

        [SerializeField]
        public bool UseSlopeGravity
        {
            get { return _isUseSlopeGravity; }

            set { _isUseSlopeGravity = value; }
        }

        public string WeaponName
        {
            get { return _weaponName; }
        }

        public GameObject MainWeapon
        {
            get { return mainWeapon; }
            set { mainWeapon = value; }
        }

        public GameObject SubWeapon
        {
            get { return subWeapon; }
            set { subWeapon = value; }
        }

        /// <summary>
        /// Set from outside; GetItem does nothing while it is null.
        /// </summary>
        public ItemScript itemScript;


        #region Unity生命周期方法

        /// <summary>
        /// Component lookups come first because AddEvent and later handlers rely on them; AddPool
        /// runs last as a subclass hook.
        /// </summary>
        public void Awake()
        {
            rigidbody2D = GetComponent<Rigidbody2D>();
            boxCollider2D = GetComponent<BoxCollider2D>();

            

            AddEvent();
            AddPool();
        }

        #endregion

        #region 监听器更新

        /// <summary>
        /// Subscribes with +=, so each call adds another copy of every handler; overrides that call
        /// base share these bindings, and AddSprintEvent attaches the sprint recovery handlers at
        /// the end.
        /// </summary>
        protected virtual void AddEvent()
        {
            leftMove += LeftMove;

            rightMove += RightMove;

            idle += Idle;

            jump += Jump;

            cancelJump += CancelJump;

            crouch += Crouch;

            cancelCrouch += CancelCrouch;

            mainAttack += Attack;

            mainAttackPress += MainAttackPress;

            mainAttackReleased += MainAttackReleased;

            subAttack += SubAttack;

            subAttackReleased += SubAttackReleased;

            _float += Float;

            cancelFloat += CancelFloat;

            sprint += Sprint;   

            cancelSprint += CancelSprint;

            //角色受击监听模块
            hurt += Hurt;

            defeat += Defeat;

            getItem += GetItem;

            dropWeapon += DropWeapon;

            cancelDropWeapon += CancelDropWeapon;

            enter += Enter;

            AddSprintEvent();
        }

        #endregion

        /// <summary>
        /// Empty hook called once from Awake after AddEvent.
        /// </summary>
        protected virtual void AddPool()
        {

        }

        #region 角色状态与功能

        #region 阵亡与受伤
        //受伤状态
        public virtual void Hurt()
        {
            // Only raises eventHurt; health and state changes are left to subscribers or
            // overrides.
            eventHurt?.Invoke();
        }

        /// <summary>
        /// Health is read, not changed, here: eventHurt fires first, then eventDefeat only if
        /// health is already at or below zero, and any item hold is dropped in either case.
        /// </summary>
        public virtual void Hurt(int damagePoint, CharacterHurtVaule characterHurtVaule)
        {
            print("打了" + damagePoint + "剩余生命：" + _healthPoint);

            eventHurt?.Invoke();

            if (_healthPoint <= 0)
            {
                print("执行阵亡");
                eventDefeat?.Invoke();
            }

            _isGetItem = false;
        }

        /// <summary>
        /// Marks the character dead; the Defeat animation state is set later by DefeatCheck once
        /// grounded.
        /// </summary>
        public virtual void Defeat()
        {
            _isLife = false;
        }
        #endregion

        #region 角色行为方法

        //角色飞行功能
        protected virtual void CancelFloat()
        {

        }

        //角色飞行
        protected virtual void Float()
        {

        }


        //攻击
        protected virtual void Attack()
        {

        }

        /// <summary>
        /// Empty attack hooks for subclasses; AddEvent binds them to the matching input actions.
        /// </summary>
        protected virtual void MainAttackPress()
        {

        }

        protected virtual void MainAttackReleased()
        {

        }

        protected virtual void SubAttack()
        {

        }

        protected virtual void SubAttackPress()
        {

        }

        protected virtual void SubAttackReleased()
        {

        }

        //持有道具
        protected virtual void GetItem()
        {
            
            // Pick-up path for items that are not talk triggers; _isGetItem is set before the
            // velocity write so VelocityX already returns 0 and the character stops horizontally.
            if(itemScript != null && _isGetItem == false && itemScript.TalkTrigger == false)
            {
                _isGetItem = true;
                rigidbody2D.velocity = new Vector2(VelocityX(), VelocityY());

                // Posture depends on how far the character is above the item: at y 2.5 over an
                // item at y 2.0 the gap is 0.5, below 1, so StandGetItem; a gap of 1 or more gives
                // CrouchGetItem.
                if (transform.position.y - itemScript.transform.position.y < 1f)
                {
                    print("站");
                    MovementState = CharacterStates.MovementStates.StandGetItem;
                }
                else
                {
                    print("蹲");
                    MovementState = CharacterStates.MovementStates.CrouchGetItem;
                }

                itemScript.GetItem(gameObject);

                return;
            }

            // Talk-trigger items are used without entering the hold state, so the horizontal
            // velocity stays whatever VelocityX gives for the current speed.
            if(itemScript != null && _isGetItem == false && itemScript.TalkTrigger == true)
            {
                rigidbody2D.velocity = new Vector2(VelocityX(), VelocityY());
                itemScript.GetItem(gameObject);
            }
        }

        //角色丢掉武器
        protected virtual void DropWeapon()
        {
            // Accumulates time per call, so the input must call this each frame while held; after
            // a total of 1 s (about 60 calls at 60 fps) the drop fires if the weapon name allows
            // it.
            _dropPreTime += Time.deltaTime;

            if (_dropPreTime >= 1.0f && DropWeaponBanName(WeaponName) == true)
            {
                _dropPreTime = 0;

                // Spawns the dropped weapon as an item, then resets the main attack to type 0 and
                // clears the attack flags so the character can move again.
                Singleton<ItemManager>.Instance.CreateNewItemChapter_1(this, (int)WeaponMainAndSub.Main);

                GetComponent<Character>().AddMainAttackEvent(0);
                _isAttack = false;
                _isAttackBanMove = false;
            }
        }

        /// <summary>
        /// True only for a non-null, non-empty name other than "Baguette", so that weapon and an
        /// empty slot cannot be dropped.
        /// </summary>
        private bool DropWeaponBanName(string weaponName)
        {
            if(weaponName != null && weaponName != "" && weaponName != "Baguette")
            {
                return true;
            }

            return false;
        }

        //角色取消丢掉武器
        protected virtual void CancelDropWeapon()
        {
            // Resets the hold timer, so releasing the input early restarts the full one-second
            // wait.
            _dropPreTime = 0;
        }
        #endregion

        #region 角色冲刺方法
        /// <summary>
        /// In Normal mode a sprint only starts when grounded and already Running; _sprintKey is
        /// recorded in every mode so JumpSprint can start one later.
        /// </summary>
        protected virtual void Sprint()
        {
            if(DashMode == CharacterStates.DashMode.Normal)
            {
                _isSprintLate = false;

                if (_isGround == true && MovementState == CharacterStates.MovementStates.Running)
                {
                    SprintSound();

                    _isSprint = true;
                }
            }


            _sprintKey = true;
        }

        protected virtual void SprintSound()
        {

        }
        /// <summary>
        /// Attaches sprint recovery to landing, climbing and jumping events; called once from the
        /// end of AddEvent.
        /// </summary>
        private void AddSprintEvent()
        {
            eventOnGround = eventOnGround + SprintRecover;

            eventClimb = eventClimb + RecoverNormal_SprintState;

            eventJump = eventJump + JumpSprint;
        }

        /// <summary>
        /// Runs as an eventJump subscriber before JumpCondition, so holding sprint and pressing
        /// jump turns sprint on whenever the character is not crouched, or is crouched with no
        /// ceiling above.
        /// </summary>
        protected virtual void JumpSprint()
        {
            if (DashMode == CharacterStates.DashMode.Normal && _sprintKey == true)
            {
                if(CrouchCondition() == false || ((_isCrouchUpColliderCollider == false && CrouchCondition() == true)))
                {
                    _isSprint = true;
                }
            }
        }

        /// <summary>
        /// Releasing sprint ends it at once only when grounded or climbing (through
        /// RecoverNormal_SprintState); otherwise _isSprintLate defers the stop to the next landing.
        /// </summary>
        protected virtual void CancelSprint()
        {
            if (DashMode == CharacterStates.DashMode.Normal)
            {
                RecoverNormal_SprintState();

                _isSprintLate = true;
            }

            _sprintKey = false;
        }

        /// <summary>
        /// Also runs on eventClimb, so a sprint ends when a climb begins.
        /// </summary>
        protected virtual void RecoverNormal_SprintState()
        {
            if (_isGround == true || isClimb == true)
            {
                _isSprint = false;
            }
        }

        /// <summary>
        /// Subscribed to eventOnGround; clears a deferred sprint on landing, and leaves _isSprint
        /// alone if sprint was never released.
        /// </summary>
        protected virtual void SprintRecover()
        {
            if (DashMode == CharacterStates.DashMode.Normal)
            {
                if (_isSprintLate == true)
                {
                    _isSprint = false;
                    _isSprintLate = false;
                }
            }
        }

        #endregion

        #endregion

        #region 角色移动

        #region 各种效果

        #region 更新组
        /// <summary>
        /// Delegates to the virtual UpdateFunc so subclasses can extend the per-frame sequence.
        /// </summary>
        public void Update()
        {
            UpdateFunc();
        }

        /// <summary>
        /// Order matters: JumpingCheck reads the ground flag from the previous frame,
        /// CollidingWallCheck and SlopeGravity read the fresh result of GroundCheck, and
        /// DefeatCheck runs last so it can override any state set earlier in the frame.
        /// </summary>
        protected virtual void UpdateFunc()
        {
            #region 基础

            JumpingCheck();

            GroundCheck();

            CollidingWallCheck();

            SlopeGravity();

            AlwaysMove();

            CancelHurtState();

            DefeatCheck();

            #endregion
        }

        /// <summary>
        /// Entered only once dead, out of health, grounded and not already in Defeat or Defeat_P2,
        /// so a later defeat phase is not reset to Defeat.
        /// </summary>
        protected virtual void DefeatCheck()
        {
            if(_isLife == false && _healthPoint <= 0 && Ground == true && DefeatStateCondition() == false)
            {
                MovementState = CharacterStates.MovementStates.Defeat;
            }
        }

        /// <summary>
        /// True for either defeat phase.
        /// </summary>
        protected bool DefeatStateCondition()
        {
            if(MovementState == CharacterStates.MovementStates.Defeat || MovementState == CharacterStates.MovementStates.Defeat_P2)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each timer ticks down by frame time; 0.05 s lasts about three frames at 60 fps, and both
        /// directions can run in the same frame.
        /// </summary>
        protected virtual void AlwaysMove()
        {
            if (_isAlwaysLeftMove)
            {
                leftMove();
                _alwaysLeftMoveTime -= 1.0f * Time.deltaTime;

                if (_alwaysLeftMoveTime <= 0)
                {
                    _isAlwaysLeftMove = false;
                }
            }

            if (_isAlwaysRightMove)
            {
                rightMove();
                _alwaysRightMoveTime -= 1.0f * Time.deltaTime;

                if (_alwaysRightMoveTime <= 0)
                {
                    _isAlwaysRightMove = false;
                }
            }

            // Hitting a ceiling ends both forced movements at once, whatever time remains.
            if(JumpUpColliderCollider == true)
            {
                _isAlwaysLeftMove = false;
                _isAlwaysRightMove = false;
            }
        }

        /// <summary>
        /// The push decay runs at the physics rate, independent of frame rate.
        /// </summary>
        protected void FixedUpdate()
        {
            PropulsiveForceRecude();
        }

        //斜坡下降的时候重力将会发力导致衣服穿过地面，下降的时候将会解决这个问题
        protected virtual void SlopFixedVelocity()
        {
            // Zeroes only downward speed and only outside the moving states listed in
            // MoveStatesCondition.
            if(rigidbody2D.velocity.y < 0 && MoveStatesCondition() == false)
            {
                rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);
            }
        }

        /// <summary>
        /// While the push is at least 0.02 it overrides X velocity and shrinks by a quarter each
        /// step: 4 becomes 3, 2.25, … and drops below 0.02 after 19 steps, when X velocity is
        /// zeroed once and the push ends.
        /// </summary>
        private void PropulsiveForceRecude()
        {
            if (_propulsiveForce != 0 && Mathf.Abs(_propulsiveForce) >= 0.020f)
            {
                rigidbody2D.velocity = new Vector2(0 + _propulsiveForce, rigidbody2D.velocity.y);

                _propulsiveForce *= 0.75f;
            }
            else if (_propulsiveForce != 0 && Mathf.Abs(_propulsiveForce) < 0.020f)
            {
                _propulsiveForce = 0;

                rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
            }
        }
        #endregion

        #region 墙壁碰撞检测
        /// <summary>
        /// Releases the climb on landing, or when climbing and rising faster than 3 units per
        /// second.
        /// </summary>
        private void CollidingWallCheck()
        {
            if (_isGround == true || (rigidbody2D.velocity.y > 0 && isClimb == false) || ((isClimb == true && rigidbody2D.velocity.y > 3)))
            {
                isClimb = false;
            }
        }
        #endregion

        #region 斜坡重力

        /// <summary>
        /// Picks the gravity scale each frame: frozen on slopes when idle, pinned with scale 10 on
        /// the ground, jumpGravityUp or jumpGravityDown in the air, and a zero-gravity grip or slow
        /// slide while climbing.
        /// </summary>
        private void SlopeGravity()
        {
            if(_isUseSlopeGravity == true)
            {
                
                if(_isBanGroundCheck == false && _isSlope == true && _isGround == true)
                {
                    // Idle, crouching, or attacking without rising on a slope: vertical speed and
                    // gravity are zeroed so the body does not slide down the incline.
                    if (MovementState == CharacterStates.MovementStates.Idle || MovementState == CharacterStates.MovementStates.Crouching || (_isAttack == true && rigidbody2D.velocity.y <= 0))
                    {
                        rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);
                        rigidbody2D.gravityScale = 0;
                        return;
                    }
                }

                // Heavy gravity keeps the body on the ground while walking, but is skipped in the
                // Jumping state so take-off is not dragged down.
                if(_isGround == true && MovementState != CharacterStates.MovementStates.Jumping)
                {
                    rigidbody2D.gravityScale = 10;
                    return;
                }
                else if(_isGround == false)
                {
                    // A vertical speed of exactly -1 outside the climbing states matches neither
                    // this test nor the next, so the previous gravity scale stays in effect.
                    if (rigidbody2D.velocity.y > -1 && MovementState != CharacterStates.MovementStates.ClimbingDrop && 
                        MovementState != CharacterStates.MovementStates.Climbing && MovementState != CharacterStates.MovementStates.ClimbPre)
                    {
                        rigidbody2D.gravityScale = jumpGravityUp;

                        return;
                    }

                    if (rigidbody2D.velocity.y < -1 && MovementState != CharacterStates.MovementStates.ClimbingDrop && 
                        MovementState != CharacterStates.MovementStates.Climbing && MovementState != CharacterStates.MovementStates.ClimbPre)
                    {
                        rigidbody2D.gravityScale = jumpGravityDown;
                        return;
                    }

                    if(MovementState == CharacterStates.MovementStates.ClimbPre)
                    {
                        // When hurt with HurtStillClimbMode off, this grip block is skipped, so the
                        // character falls under the gravity scale it already has.
                        if(_isHurt == false || _isHurtStillClimb == true)
                        {
                            // Clamping Y to zero or above stops any slide down the wall while
                            // still allowing upward motion.
                            rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x , Mathf.Max(0, VelocityY()));
                            rigidbody2D.gravityScale = 0;
                            return;
                        }
                    }

                    if (MovementState == CharacterStates.MovementStates.Climbing)
                    {
                       if (_isHurt == false || _isHurtStillClimb == true)
                       {
                          // Same grip as ClimbPre, with the same hurt exception.
                          rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, Mathf.Max(0, VelocityY()));
                              rigidbody2D.gravityScale = 0;
                              return;
                          }
                    }

                    if (MovementState == CharacterStates.MovementStates.ClimbingDrop)
                    {
                        // Slides down the wall with fall speed capped at 3 and gravity scale 3;
                        // this applies even while hurt.
                        rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, Mathf.Max(-3, VelocityY()));
                        rigidbody2D.gravityScale = 3;
                    }
     
                }
            }
        }
        #endregion

        #endregion

        #region 蹲伏

        public virtual void Crouch()
        {
            // Only records the input; the Crouching state is set later by Move or Idle.
            _crouchKey = true;
        }

        public virtual void CancelCrouch()
        {
            _crouchKey = false;
        }

        #endregion

        #region 移动与跳跃

        public void LeftMove()
        {
            // Subscribers run before the movement is applied; the speed passed is the base speed,
            // not the current one.
            eventLeftMove?.Invoke();
            Move(-baseMoveSpeed);
        }

        public void RightMove()
        {
            eventRightMove?.Invoke();
            Move(baseMoveSpeed);
        }

        public virtual void Idle()
        {
            eventIdle?.Invoke();

            // State changes only when grounded and not hurt; the three Eat states are left
            // untouched when crouch is not held.
            if (_isGround == true && _isHurt == false)
            {
                if (_crouchKey == false)
                {
                    if (AnimatorAttackCheck() == true && 
                        ((MovementState != CharacterStates.MovementStates.Eat_A1 && MovementState != CharacterStates.MovementStates.Eat_B1 && MovementState != CharacterStates.MovementStates.Eat_A2)))
                    {
                        SetMovementStatesIdle();
                    }
                }
                else if (_crouchKey == true)
                {
                    if (AnimatorAttackCheck() == true)
                    {
                        MovementState = CharacterStates.MovementStates.Crouching;
                    }
                }
            }

            // Speed and X velocity are zeroed even when the state was not changed; Y goes through
            // VelocityY, so drop-float capping still applies.
            _moveSpeed = 0;

            rigidbody2D.velocity = new Vector2(_moveSpeed, VelocityY());
        }

        protected virtual bool IdleCondition()
        {
            // True for both Idle and Idle_Hurt.
            if (MovementState == CharacterStates.MovementStates.Idle || MovementState == CharacterStates.MovementStates.Idle_Hurt)
            {
                return true;
            }

            return false;
        }

        protected virtual void SetMovementStatesIdle()
        {
            // A ceiling keeps the character crouched instead of standing up.
            if (CrouchUpColliderCollider == false)
            {
                MovementState = CharacterStates.MovementStates.Idle;
            }
            else if (CrouchUpColliderCollider == true)
            {
                MovementState = CharacterStates.MovementStates.Crouching;
            }
        }

        public virtual void Jump()
        {
            // Sequence: notify, check, ban ground detection for 0.05 s, consume the air jump if
            // airborne, run any wall jump, leave the ground, then either drop through a platform
            // or apply jumpForce.
            eventJump?.Invoke();

            if (JumpCondition() == true)
            {

                _isBanGroundCheck = true;

                // The callback clears the ban after 0.05 s; until then GroundCheck cannot
                // re-ground the character.
                Singleton<SolratroToolsAsync>.Instance.SolratroWait(0.05f, () =>
                {
                    _isBanGroundCheck = false;

                });

                // An airborne jump in double-jump mode marks the extra jump as used, so
                // JumpCondition refuses further air jumps until GroundCheck resets it on landing.
                if (DoubleJumpCondition() == true)
                {
                    _isHasDoubleJump = true;
                }

                if (_isGround == false)
                {
                    if (_isLeftAirWallJump == true || _isRightAirWallJump == true)
                    {
                        AirWallJump();
                    }
                }

                _isGround = false;

                // Drop-through only moves the body 0.5 units down; no upward velocity or jump
                // sound is applied.
                if (_OnPlatform == true && _crouchKey == true)
                {
                    transform.position = new Vector3(transform.position.x, transform.position.y - 0.5f, transform.position.z);
                }
                else if (_OnPlatform == false || _crouchKey == false)
                {
                    #region Wwise

                    if (_isPlayJumpSound)
                    {
                        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(jumpSound);
                    }

                    #endregion

                    CancelCrouch();

                    rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, jumpForce);
                }

                // Hook for subclasses, run after both the drop-through and the normal jump.
                JumpPushLater();
            }
        }

        public virtual void JumpPushLater()
        {

        }


        #region 二段跳，空气墙跳

        protected virtual bool DoubleJumpCondition()
        {
            // True for any airborne jump while double-jump mode is on.
            if (_isDoubleJumpMode == true && _isGround == false)
            {
                return true;
            }

            return false;
        }


        //貌似移动动画有延迟，三位数方法的时候角色朝向将会使用上一次的朝向
        protected virtual void AirWallJump()
        {
            // Pushed 0.3 units away from a left wall; while sprinting the character faces right
            // and is forced right for 0.05 s, otherwise it is left facing left toward the wall.
            if (_isLeftAirWallJump == true)
            {
                transform.position = new Vector3(transform.position.x + _airWallJumpDistance, transform.position.y, transform.position.z);

                if (_isSprint == true)
                {
                    transform.localScale = new Vector3(Math.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);

                    SetAlwaysRightMove(0.05f);
                }
                else
                {
                    transform.localScale = new Vector3(-Math.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
                }
            }
            else if (_isRightAirWallJump == true)
            {
                // Mirror of the left-wall case.
                transform.position = new Vector3(transform.position.x - _airWallJumpDistance, transform.position.y, transform.position.z);

                if (_isSprint == true)
                {
                    transform.localScale = new Vector3(-Math.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);

                    SetAlwaysLeftMove(0.05f);
                }
                else
                {
                    transform.localScale = new Vector3(Math.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
                }
            }
        }

        /// <summary>
        /// Starts a forced move that AlwaysMove performs and counts down.
        /// </summary>
        private void SetAlwaysRightMove(float time)
        {
            _isAlwaysRightMove = true;

            _alwaysRightMoveTime = time;
        }

        private void SetAlwaysLeftMove(float time)
        {
            _isAlwaysLeftMove = true;

            _alwaysLeftMoveTime = time;
        }
        #endregion

        protected virtual bool JumpCondition()
        {
            // Requires no attack ban and no ceiling, then either ground contact or an unused air
            // jump, e.g. airborne with double-jump mode and _isHasDoubleJump false returns true.
            if(_isAttackBanMove == false && CrouchUpColliderCollider == false)
            {
                if(_isGround == true || (_isDoubleJumpMode == true && _isHasDoubleJump == false))
                {
                    return true;
                }
            }

            return false;
        }

        protected virtual void JumpingCheck()
        {
            // Only acts in the air and only when attack or item holding is not freezing the state.
            if (_isGround == false)
            {
                if (rigidbody2D.velocity.y > 0)
                {
                    // While climbing, Jumping is set only once the body rises faster than 0.3, so
                    // small upward jitters keep the climb state.
                    if (AnimatorAttackCheck() == true && (isClimb == false || ((rigidbody2D.velocity.y > 0.3f && isClimb == true))))
                    {
                        MovementState = CharacterStates.MovementStates.Jumping;
                    }
                }
                else if (rigidbody2D.velocity.y <= 0)
                {
                    // A vertical speed of zero or less shows Dangling, unless climbing.
                    if (isClimb == false && AnimatorAttackCheck() == true)
                    {
                        MovementState = CharacterStates.MovementStates.Dangling;
                    }
                }
            }
        }    

        public void CancelJump()
        {
            eventCancelJump?.Invoke();

            // Cuts the rise only while still moving up, e.g. 10 × 0.3 = 3; a falling body is
            // unaffected.
            if (rigidbody2D.velocity.y > 0)
            {
                rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, VelocityY() * jumpReduce);
            }
        }

        #endregion

        #region 地面检测

        /// <summary>
        /// Casts five downward rays: middle, left and right edges decide grounding, while two rays
        /// 0.03 outside the edges are used only for the edge nudge at the end.
        /// </summary>
        public void GroundCheck()
        {
            #region 中点地面检测


            // Each probe starts at the bottom edge of the box collider (centre y minus half height
            // plus offset) and casts _groundCheckDistance downward against groundLayer only. All
            // rays multiply offset.x by localScale.x, so they follow the facing flip.
            Vector2 middlePoint = new Vector2(transform.position.x + (boxCollider2D.offset.x * transform.localScale.x), transform.position.y - boxCollider2D.size.y / 2 + boxCollider2D.offset.y);

            Vector2 middleTargetPoint = Vector2.down * _groundCheckDistance;

            float middleLength = _groundCheckDistance;

            Debug.DrawRay(middlePoint, middleTargetPoint, Color.red);

            RaycastHit2D middleHit = Physics2D.Raycast(middlePoint, middleTargetPoint, middleLength, groundLayer);


            #endregion

            #region 左侧地面检测

            Vector2 leftPoint = new Vector2(transform.position.x + (boxCollider2D.offset.x * transform.localScale.x) - boxCollider2D.size.x / 2, transform.position.y - boxCollider2D.size.y / 2 + boxCollider2D.offset.y);

            Vector2 leftTargetPoint = Vector2.down * _groundCheckDistance;

            float leftLength = _groundCheckDistance;

            Debug.DrawRay(leftPoint, leftTargetPoint, Color.red);

            RaycastHit2D leftHit = Physics2D.Raycast(leftPoint, leftTargetPoint, leftLength, groundLayer);

            #endregion

            #region 左侧地面检测

            // Same as the left ray but shifted 0.03 further out.
            Vector2 leftPointEnd = new Vector2(-0.03f + transform.position.x + (boxCollider2D.offset.x * transform.localScale.x ) - boxCollider2D.size.x / 2, transform.position.y - boxCollider2D.size.y / 2 + boxCollider2D.offset.y);

            Vector2 leftEndTargetPoint = Vector2.down * _groundCheckDistance;

            float leftEndLength = _groundCheckDistance;

            Debug.DrawRay(leftPointEnd, leftEndTargetPoint, Color.red);

            RaycastHit2D leftEndHit = Physics2D.Raycast(leftPointEnd, leftEndTargetPoint, leftEndLength, groundLayer);

            #endregion

            #region 右侧地面检测

            Vector2 rightPoint = new Vector2(transform.position.x + (boxCollider2D.offset.x * transform.localScale.x ) + boxCollider2D.size.x / 2, transform.position.y - boxCollider2D.size.y / 2 + boxCollider2D.offset.y);

            Vector2 rightTargetPoint = Vector2.down * _groundCheckDistance;

            float rightLength = _groundCheckDistance;

            Debug.DrawRay(rightPoint, rightTargetPoint, Color.red);

            RaycastHit2D rightHit = Physics2D.Raycast(rightPoint, rightTargetPoint, rightLength, groundLayer);

            #endregion

            #region 右侧地面检测

            Vector2 rightPointEnd = new Vector2(0.03f + transform.position.x + (boxCollider2D.offset.x * transform.localScale.x ) + boxCollider2D.size.x / 2, transform.position.y - boxCollider2D.size.y / 2 + boxCollider2D.offset.y);

            Vector2 rightEndTargetPoint = Vector2.down * _groundCheckDistance;

            float rightEndLength = _groundCheckDistance;

            Debug.DrawRay(rightPointEnd, rightEndTargetPoint, Color.red);

            RaycastHit2D rightEndHit = Physics2D.Raycast(rightPointEnd, rightEndTargetPoint, rightEndLength, groundLayer);

            #endregion

            // With no inner ray hit the character is airborne and off any platform, whatever the
            // outer rays report.
            if (middleHit.collider == null && leftHit.collider == null && rightHit.collider == null)
            {
                _isGround = false;

                _OnPlatform = false;
            }
            else if (middleHit.collider != null || leftHit.collider != null || rightHit.collider != null)
            {
                    // A hit only grounds the character on a slope or when not moving up, so rays
                    // brushing a ledge during a rise do not cause a landing.
                    if (_isSlope == true ||  rigidbody2D.velocity.y <= 0)
                    {
                    
                        if (_isBanGroundCheck == false)
                        {
                            // Ensures eventOnGround fires once per landing, not every grounded
                            // frame.
                            if (_isGround == false)
                            {
                                eventOnGround?.Invoke();
                            }

                            _isGround = true;

                            _isHasDoubleJump = false;

                            // A platform needs some inner ray on layer 7 and some inner ray on a
                            // layer other than 3; rays that hit nothing yield false through
                            // PlatformCheck's catch.
                            if (PlatformCheck(middleHit.collider, 1) == true || PlatformCheck(leftHit.collider, 1) == true || PlatformCheck(rightHit.collider, 1) == true)
                            {
                                if (PlatformCheck(middleHit.collider, 2) == true || PlatformCheck(leftHit.collider, 2) == true || PlatformCheck(rightHit.collider, 2) == true)
                                {
                                    _OnPlatform = true;
                                }
                            }

                            // Subclass hook run on every frame the ground is confirmed, not just
                            // on landing.
                            isGroundT();
                        }
                    }
            }

            // Outside climbing states, when an edge ray misses but its outer ray hits, the body is
            // shifted 0.03 toward the opposite side each frame.
            if (MovementState != CharacterStates.MovementStates.Climbing && MovementState != CharacterStates.MovementStates.ClimbingDrop &&
                MovementState != CharacterStates.MovementStates.ClimbPre)
            {
                if(leftHit.collider == null && leftEndHit.collider != null)
                {
                    transform.position = new Vector3(transform.position.x + 0.03f, transform.position.y, transform.position.z);
                }

                if (rightHit.collider == null && rightEndHit.collider != null)
                {
                    transform.position = new Vector3(transform.position.x - 0.03f, transform.position.y, transform.position.z);
                }
            }
        }

        protected virtual void isGroundT()
        {

        }

        /// <summary>
        /// Type 1 is true only for layer 7; any other type is true for every layer except 3. A null
        /// collider throws inside the try, so the catch logs and returns false.
        /// </summary>
        private bool PlatformCheck(Collider2D collider, int type)
        {
            try
            {
                if (type == 1)
                {
                    if (collider.gameObject.layer == 7)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                { 
                    if(collider.gameObject.layer != 3)
                    //也就是不能接近墙壁位置
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch
            {
                print("地面检测层异常");

                return false;
            }
        }

        #endregion

        protected virtual bool MoveStatesCondition()
        {
            // True for running, hurt running, crouch moving and dashing.
            if(MovementState == CharacterStates.MovementStates.Running || MovementState == CharacterStates.MovementStates.Running_Hurt || 
                MovementState == CharacterStates.MovementStates.CrouchMove || 
                MovementState == CharacterStates.MovementStates.Dashing)
            {
                return true;
            }

            return false;
        }

        #region 角色移动

        /// <summary>
        /// Does nothing while an item is held; otherwise sets speed, then state, then facing, then
        /// velocity, in that order.
        /// </summary>
        public virtual void Move(float speed)
        {
            if (_isGetItem == false)
            {
                // Crouch without crouch-move on the ground zeroes speed and shows Crouching unless
                // attacking; Scale still turns the character toward the input.
                if (isCanCrouchMove == false && _crouchKey == true && _isGround == true)
                {
                    _moveSpeed = 0;

                    if (_isAttack == false)
                    {
                        MovementState = CharacterStates.MovementStates.Crouching;
                    }
                }
                else
                {
                    SetMoveSpeed(speed);
                }

                MoveMovementState();

                Scale(speed);

                MoveMethod();
            }
        }

        protected virtual void SetMoveSpeed(float speed)
        {
            _moveSpeed = speed;
        }

        /// <summary>
        /// Checks climbing first using the raw speed; on the ground, sprinting takes priority, then
        /// standing movement, then crouch movement.
        /// </summary>
        protected virtual void MoveMovementState()
        {
            ClimbCheck(_moveSpeed);



            if (_isGround == true)
            {
                if (_isSprint == true && AnimatorAttackCheck() == true)
                {
                    MovementState = CharacterStates.MovementStates.Dashing;
                }
                else if (_crouchKey == false)
                {
                    if (_isOpenRunMode == true)
                    {
                        if (AnimatorAttackCheck() == true)
                        {
                            if (CrouchUpColliderCollider == false)
                            {
                                MovementState = CharacterStates.MovementStates.Running;
                            }
                            else if (CrouchUpColliderCollider == true)
                            {
                                MovementState = CharacterStates.MovementStates.CrouchMove;

                                // Under a ceiling the speed is cut to a third, e.g. 6 becomes 2.
                                _moveSpeed /= 3.0f;
                            }
                        }
                    }
                    else if (AnimatorAttackCheck() == true)
                    {
                        MovementStates_SetWalking();
                    }
                }
                else if (_crouchKey == true)
                {
                    if (AnimatorAttackCheck() == true && isCanCrouchMove == true)
                    {
                        MovementState = CharacterStates.MovementStates.CrouchMove;
                    }

                    // Divides even if the state was not changed, e.g. 6 / 2 = 3; with crouch-move
                    // off the speed is already 0.
                    _moveSpeed /= _crouchMultiple;
                }
            }
            else if (_isGround == false)
            {
                // In the air, an active climb shows as ClimbingDrop.
                ClimbCheck();
            }

        }

        protected virtual void MovementStates_SetWalking()
        {
            MovementState = CharacterStates.MovementStates.Walking;
        }


        /// <summary>
        /// Writes velocity from VelocityX and VelocityY; when movement is not allowed the speed is
        /// zeroed and only vertical motion remains.
        /// </summary>
        public virtual void MoveMethod()
        {
            if (MoveCondition() == true)
            {
                if (_isSlope == true && _isGround == true && UpwardAttack == false)
                {
                    // Both components come from horizontal speed along the slope: speed 6 with
                    // _slopeNormalPerp (-0.8, 0.6) gives velocity (4.8, -3.6).
                    rigidbody2D.velocity = new Vector2(VelocityX() * -_slopeNormalPerp.x, VelocityX() * -_slopeNormalPerp.y);
                }
                else if (_isSlope == false && _isGround == true)
                {
                    rigidbody2D.velocity = new Vector2(VelocityX(), VelocityY());
                }
                else if (_isGround == false)
                {
                    rigidbody2D.velocity = new Vector2(VelocityX(), VelocityY());
                }
            }
            else
            {
                _moveSpeed = 0;

                rigidbody2D.velocity = new Vector2(VelocityX(), VelocityY());
            }
        }

        protected virtual bool MoveCondition()
        {
            // Returns false while climbing. Under an attack ban, movement is allowed only in the
            // air, and without crouch-move only outside the Crouching state.
            if(isClimb == false)
            {
                if (_isAttackBanMove == false || (_isAttackBanMove == true && _isGround == false &&  (isCanCrouchMove == true ||(isCanCrouchMove == false && MovementState != CharacterStates.MovementStates.Crouching))))
                {
                    return true;
                }
            }

            return false;
        }

        public virtual bool MoveStateCondition()
        {
            // True for Running and Running_Hurt.
            if(MovementState == CharacterStates.MovementStates.Running || MovementState == CharacterStates.MovementStates.Running_Hurt)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 攻击状态检测，在攻击状态下将不允许切换动画
        /// </summary>
        /// <returns></returns>
        public bool AnimatorAttackCheck()
        {
            // Holding an item freezes state changes the same way an attack does.
            if (_isAttack == true || _isGetItem == true)
            {
                return false;
            }

            return true;
        }

        public virtual void Scale(float speed)
        {
            // Replaces the whole scale with ±1 on X and 1 on Y and Z; a speed of 0 gives -1,
            // facing left.
            transform.localScale = new Vector3(speed > 0 ? 1 : -1, 1, 1);
        }

        #endregion


        #region 武器与技能

        /// <summary>
        /// Empty hooks for subclasses; DropWeapon calls AddMainAttackEvent(0) after a drop.
        /// </summary>
        public virtual void AddMainAttackEvent(int typeNumber)
        {

        }

        public virtual void AddSubAttackEvent(int typeNumber)
        {

        }

        public virtual void CancelAttackState()
        {
            // Clears the three flags that attacks use to freeze state, movement and facing.
            _isAttack = false;
            _isAttackBanMove = false;
            _isBanRotationBody = false;
            
        }

        #endregion

        #region 角色攀爬

        public void ClimbCheck(float speed)
        {
            // Only when climbing is enabled. A climb starts when not rising, airborne, and pushing
            // toward a side that is both touching and climbable.
            if(isCanClimbing == true)
            {
                 
                if (rigidbody2D.velocity.y <= 0)
                {
                    if ((speed < 0 && _isLeftCollider == true && _isLeftClimb == true) || (speed > 0 && _isRightCollider == true && _isRightClimb == true))
                    {
                        if (_isGround == false)
                        {
                            eventClimb?.Invoke();

                            isClimb = true;

                            return;
                        }
                    }
                }

                // Releases the climb when touching a non-climbable wall on either side, or when
                // pushing toward a side with no contact.
                if( (_isLeftCollider == true && _isLeftClimb == false) || (speed < 0 && _isLeftCollider == false) || (_isRightCollider == true && _isRightClimb == false) || (speed > 0 && _isRightCollider == false))
                {
                    isClimb = false;
                }
            }
        }

        public virtual void ClimbCheck()
        {
            // Airborne step of MoveMovementState: an active climb is shown as ClimbingDrop.
            if (isClimb == true)
            {
                MovementState = CharacterStates.MovementStates.ClimbingDrop;
            }
        }

        #endregion

        #region 速度调节
        protected virtual float VelocityX()
        {
            // Zero while an item is held; otherwise current speed, multiplied while sprinting,
            // e.g. 6 × 2 = 12.
            if (_isGetItem == true)
            {
                return 0;
            }
            else
            {
                if (_isSprint == true)
                {
                    return _moveSpeed * _springMultiple;
                }
                else
                {
                    return _moveSpeed;
                }
            }
        }

        protected virtual float VelocityY()
        {
            // While drop-floating and falling, fall speed is capped: -7 becomes -1; rising speed
            // passes through unchanged.
            if (_isDropFloat == true && rigidbody2D.velocity.y < 0)
            {
                if (_isDropFloat == true)
                {
                    return Mathf.Max(-1, rigidbody2D.velocity.y);
                }

                return rigidbody2D.velocity.y;
            }
            else
            {
                return rigidbody2D.velocity.y;
            }
        }
        #endregion

        #endregion

        #region 角色销毁

        /// <summary>
        /// Disables every hurt and attack trigger, then calls the CancelCollider hook for
        /// subclasses.
        /// </summary>
        protected virtual void CancelTrigger()
        {
            //取消受击触发器
            for (int i = 0; i < hurtCollider2Ds.Length; i++)
            {
                hurtCollider2Ds[i].enabled = false;
            }

            //取消攻击触发器
            for (int i = 0; i < attackCollider2Ds.Length; i++)
            {
                attackCollider2Ds[i].enabled = false;
            }

            CancelCollider();
        }

        protected virtual void CancelCollider()
        {

        }

        /// <summary>
        /// Schedules removal after destoryTime seconds, 3 by default.
        /// </summary>
        public void DestoryObject()
        {
            Destroy(gameObject, destoryTime);
        }
        #endregion

        #region IWeaponUseName
        /// <summary>
        /// Explicit interface members that read and write the same field as the WeaponName
        /// property.
        /// </summary>
        string IWeaponUseName.GetWeaponName()
        {
            return _weaponName;
        }

        void IWeaponUseName.SetWeaponName(string weaponName)
        {
            _weaponName = weaponName;
        }
        #endregion

        /// <summary>
        /// Type 0 adds flat points, type 1 adds a percentage of max health rounded up, both capped
        /// at max; other types do nothing.
        /// </summary>
        public void Recover(int point, int type)
        {
            if (type == 0)
            {
                // e.g. 80 + 30 with a maximum of 100 gives 100.
                HealthPoint = Mathf.Min(MaxHealthPoint, HealthPoint + point);
            }

            else if (type == 1)
            {
                // e.g. health 40, maximum 150, point 15: 40 + 22.5 = 62.5, rounded up to 63.
                HealthPoint = Mathf.Min(MaxHealthPoint, (int)Mathf.Ceil(HealthPoint + MaxHealthPoint * point * 0.01f));
            }
        }

        #region 技能取消

        public virtual bool CrouchCondition()
        {
            // True for the crouching, crouched-hurt, crouched-attack and crouched-pickup states;
            // JumpSprint uses it to block sprint under a ceiling.
            if (MovementState == CharacterStates.MovementStates.Crouching || MovementState == CharacterStates.MovementStates.CrouchMove
                || MovementState == CharacterStates.MovementStates.Hurt_Duck || MovementState == CharacterStates.MovementStates.Hurt_Duck_Back || MovementState == CharacterStates.MovementStates.Attack_P1_D || MovementState == CharacterStates.MovementStates.Attack_P1_D_d || 
                MovementState == CharacterStates.MovementStates.CrouchGetItem)
            {
                return true;
            }

            return false;
        }

        // 角色的进入事件
        public virtual void Enter()
        {
            // Passes this GameObject to the eventEnter subscribers.
            eventEnter?.Invoke(gameObject);
        }

        /// <summary>
        /// Empty hook called every frame from UpdateFunc.
        /// </summary>
        public virtual void CancelHurtState()
        {

        }

        public virtual bool HurtCondition()
        {
            // True for the four hurt states, standing and crouched.
            if (MovementState == CharacterStates.MovementStates.Hurt || MovementState == CharacterStates.MovementStates.Hurt_Hurt || 
                MovementState == CharacterStates.MovementStates.Hurt_Duck || MovementState == CharacterStates.MovementStates.Hurt_Duck_Back)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Empty hooks for subclasses, called when the character is captured and released.
        /// </summary>
        public virtual void CharacterCaptured()
        {

        }

        public virtual void CharacterCapturOver()
        {

        }


        #endregion
    }
}
