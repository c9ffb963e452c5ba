/*
 * Umbrella weapon for a character. A grounded press with up held can launch an upward attack, and
 * any other press starts a combo that the stage handlers advance while the attack key stays held;
 * while falling, Float moves the umbrella toward its open state. State lives in the unbrella and
 * unbrellaStatus enums, the combo part (0 idle, 1 first swing, 2 and 4 later swings, 3 up attack)
 * and flags written onto the shared character such as Attacking, AttackBanMove and DropFloat. The
 * character's Rigidbody2D is fetched 0.1 s after Start, and again from Update while it is missing.
 * Recover0 and Hurt both return to idle, but only Recover0 keeps the Take state.
 */
using UnityEngine;
using SolratroAdventure;

/// <summary>
/// 继承于武器攻击模块
/// </summary>
public class UnbrellaWeaponScript : SolratroBaseWeaponScript
{
    /// <summary>
    /// 推动武器攻击键
    /// </summary>
    [SerializeField]
    private bool isPushAttackKey;
    /// <summary>
    /// 武器释放此帧
    /// </summary>
    [SerializeField]
    private bool wasReleasedThisFrame = true;
    /// <summary>
    /// 判断是不是玩家操作那个
    /// </summary>
    [SerializeField]
    private bool isPlayerController = true;
    /// <summary>
    /// 当前雨伞的类型
    /// </summary>
    [SerializeField]
    private Unbrella unbrella = Unbrella.Closed;
    /// <summary>
    /// 雨伞飞行状态
    /// </summary>
    [SerializeField]
    private UnbrellaStatus unbrellaStatus = UnbrellaStatus.Close;

    /// <summary>
    /// attackUpForce is the y of the force added in UpAttack; reduceUpForce is the gravity scale
    /// during the up attack, quartered by ReduceFroceFixed once the climb slows.
    /// </summary>
    [Header("额外的向上攻击判定")]
    [SerializeField]
    public float attackUpForce = 30f;
    [SerializeField]
    public float reduceUpForce = 0.1f;
    [SerializeField]
    public float attackUpForcePercent = 1f;

    /// <summary>
    /// 向上的力量
    /// </summary>
    [SerializeField]
    private GameObject upForceObj;
    /// <summary>
    /// 刚体组件
    /// </summary>
    [SerializeField]
    protected Rigidbody2D _rigidbody2D;
    public Rigidbody2D Rigidbody2D
    {
        get
        {
            return _rigidbody2D;
        }
    }
    [SerializeField]
    private Animator unbrellaEffectAnim;
    [SerializeField]
    private bool _playerAttack = false;
    public bool PlayerAttack
    {
        set
        {
            _playerAttack = value;
        }
        get
        {
            return _playerAttack;
        }
    }

    [SerializeField]
    private UnbrellaWeapon_FXManagerScript unbrellaWeapon_FXManagerScript;

    private void Start()
    {
        CreateFun();
        print("执行了吗同志？");
        
    }

    protected override void CreateFun()
    {
        base.CreateFun();
        print("执行了吗？");
        // Until this delayed lookup runs, _rigidbody2D may be null, which UnbrellaGravityCheck and
        // ReduceFroceFixed both allow for.
        Singleton<SolratroToolsAsync>.Instance.SolratroWait(0.1f, GetRigidbody2D);
    }

    private void Awake()
    {

    }



    private void GetRigidbody2D()
    {
        print("执行了");
        _rigidbody2D = character.GetComponent<Rigidbody2D>();
    }

    public Unbrella GetUnbrella()
    {
        return unbrella;
    }

    private void Update()
    {
        animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
        RecoverAttack();
        UnbrellaGravityCheck();
    }

    private void FixedUpdate()
    {
        ReduceFroceFixed();
    }

    /// <summary>
    /// 更加流畅的减少力量
    /// </summary>
    private void ReduceFroceFixed()
    {
        try
        {
            // Fires once per up attack: UpAttack sets gravityScale to reduceUpForce, and once
            // vertical speed drops under 2 it becomes a quarter (0.1 gives 0.025), so the equality
            // no longer holds.
            if (_rigidbody2D.velocity.y < 2 && _rigidbody2D.gravityScale == reduceUpForce)
            {
                _rigidbody2D.gravityScale = reduceUpForce * 0.25f;
            }
        }
        catch
        {
            // Reached while the rigidbody is still unset, so FixedUpdate logs a warning instead of
            // throwing.
            Debug.LogWarning("伞的钢体还没有加上去的报警提示");
        }

    }

    /// <summary>
    /// 开始的悬浮判定状态
    /// </summary>
    private void OpenUnbrellaFloat()
    {
        // Caps fall speed at -1 without touching upward motion: vy -5 becomes -1, and vy 2 stays
        // 2.
        _rigidbody2D.velocity = new Vector2(_rigidbody2D.velocity.x, Mathf.Max(-1, _rigidbody2D.velocity.y));
    }

    protected override void Float()
    {
        UnbrellaFloat();
    }

    /// <summary>
    /// 雨伞悬浮判定
    /// </summary>
    private void UnbrellaFloat()
    {
        // Only a falling, airborne, non-climbing, non-attacking character moves None or Take into
        // Opening; the status becomes Open on every call regardless.
        if (_rigidbody2D.velocity.y <= 0 && !character.Ground && !character.Climbing && !character.Attacking)
        {
            if (unbrella == Unbrella.None || unbrella == Unbrella.Take)
            {
                unbrella = Unbrella.Opening;
            }
        }
            
        unbrellaStatus = UnbrellaStatus.Open;
    }

    /// <summary>
    /// 雨伞开启动画转到开始悬浮动画
    /// </summary>
    private void OpeningUnbrellaToOpen()
    {
        if (!character.Ground)
        {
            // Combo parts 1, 2 and 4 keep the umbrella from opening.
            if ((part != 1 && part != 2 && part != 4) && !character.Attacking)
            {
                // Combo parts 1, 2 and 4 and any running attack block this, so the open sound
                // (waveSound 2) plays only on a true opening.
                unbrella = Unbrella.Open;
                character.DropFloat = true;
                Singleton<SoundEffectManager>.Instance.PlaySoundEffect(waveSound[2]);
            }

        }
    }

    /// <summary>
    /// 雨伞开启动画检测
    /// </summary>
    private void OpeningUnbrellaCheck()
    {
        // Closes only when Float has not set the status back to Open and no attack is running.
        if (unbrellaStatus == UnbrellaStatus.Close && !character.Attacking)
        {
            CancleJump();
        }
    }



    /// <summary>
    /// 取消跳跃判定
    /// </summary>
    private void CancleJump()
    {
        unbrellaStatus = UnbrellaStatus.Close;
        // Only a fully open umbrella closes here; Opening and the other states keep their value.
        if (unbrella == Unbrella.Open)
        {
            unbrella = Unbrella.Closed;
            character.DropFloat = false;
        }
    }

    //雨伞的关闭单独接口
    protected override void CancelFloat()
    {
        base.CancelFloat();
        CancleJump();
    }

    /// <summary>
    /// 打开伞关闭到关闭状态后会添加这个重置为当前都是无攻击判定的状态
    /// </summary>
    public void OpeningUnbrellaToClose()
    {
        unbrella = Unbrella.None;
        character.DropFloat = false;
    }

    /// <summary>
    /// 雨伞的重力检测
    /// </summary>
    private void UnbrellaGravityCheck()
    {
        // Fetches the rigidbody for frames that come before the delayed lookup.
        if (Rigidbody2D == null)
        {
            GetRigidbody2D();
        }
        // Ends the up attack once its rise slows under 0.3, or once the character falls onto
        // ground or a climb; combo parts 1, 2 and 4 are left to their own recovery.
        if ((character.MovementState == CharacterStates.MovementStates.Attack_UpA1 && _rigidbody2D.velocity.y < 0.3f) ||
            (_rigidbody2D.velocity.y < 0 && character.Ground) ||
            (_rigidbody2D.velocity.y < 0 && character.Climbing))
        {
            if (part != 1 && part != 2 && part != 4)
            {
                RecoverUseSlopeGravity();
            }
        }
    }

    /// <summary>
    /// 攻击
    /// </summary>
    public override void Attack()
    {
        // part == 0 and wasReleasedThisFrame together mean a new attack needs an idle weapon and a
        // key release since the last attack began.
        if (!character.Climbing && AttackCondition()
            && part == 0 && wasReleasedThisFrame && !character.Attacking && !character.Hurting)
        {
            ChangedWeaponAnimation();
            SetLastWeaponName();
            // The up attack needs player control, the up key and ground, and also a non-falling
            // body unless the character is running or on a slope.
            if (isPlayerController && Singleton<SolratroInput>.Instance.UpKey() && character.Ground && (_rigidbody2D.velocity.y >= 0 || character.MovementState == CharacterStates.MovementStates.Running || character.Slope))
            {
                UpAttack();
            }
            else
            {
                NormalAttack();
            }
        }
        // Set on every press, even when no attack starts, so the combo handlers read a held key as
        // a request to continue.
        isPushAttackKey = true;
    }

    /// <summary>
    /// 普通攻击
    /// </summary>
    private void NormalAttack()
    {
        unbrella = Unbrella.Attack;
        part = 1;
        character.Attacking = true;
        character.MovementState = CharacterStates.MovementStates.Attack_C1p;
        character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_C1p;
        wasReleasedThisFrame = false;
        // Only a ground swing locks movement; in the air the character can still steer.
        if (character.Ground)
        {
            character.AttackBanMove = true;
        }
        character.DropFloat = false;
    }

    /// <summary>
    /// 向上攻击
    /// </summary>
    private void UpAttack()
    {
        unbrella = Unbrella.Take;
        character.UpwardAttack = true;
        part = 3;
        character.Attacking = true;
        character.MovementState = CharacterStates.MovementStates.Attack_UpA1;
        character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_UpA1;
        wasReleasedThisFrame = false;
        // Slope gravity stays off until RecoverUseSlopeGravity turns it back on.
        character.UseSlopeGravity = false;
        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(waveSound[1]);
        // Sets an upward speed of 3, drops gravity to reduceUpForce, then adds a force whose y is
        // attackUpForce and whose x is the current x velocity.
        _rigidbody2D.velocity = new Vector2(_rigidbody2D.velocity.x, 3f);
        _rigidbody2D.gravityScale = reduceUpForce;
        _rigidbody2D.AddForce(new Vector2(_rigidbody2D.velocity.x, attackUpForce));
        unbrellaWeapon_FXManagerScript.TimeCountStart();
    }

    /// <summary>
    /// 回收使用重力
    /// </summary>
    private void RecoverUseSlopeGravity()
    {
        character.UseSlopeGravity = true;
        character.Attacking = false;
        character.UpwardAttack = false;
        // Take survives this reset; Hurt, OpeningUnbrellaToClose and NoAttackUnbrellaState set
        // None outright.
        if (unbrella != Unbrella.Take)
        {
            unbrella = Unbrella.None;
        }
        part = 0;
    }

    /// <summary>
    /// 攻击回复状态检测
    /// </summary>
    private void RecoverAttack()
    {
        ClimbRecover();
        if (Singleton<SolratroInput>.Instance.AttackKeyUp())
        {
            isPushAttackKey = false;
            wasReleasedThisFrame = true;
            // Releasing the key ends the later swings (parts 2 and 4) at once, while part 1 runs
            // on until its stage handler decides.
            if (part == 2 || part == 4)
            { 
                Recover0();
            }

        }
    }

    /// <summary>
    /// 在地上
    /// </summary>
    protected override void OnGround()
    {
        // During an attack, Attack and Take are left alone; an idle, opening or open umbrella
        // resets to None.
        if (!character.Attacking || unbrella == Unbrella.Closed || unbrella == Unbrella.Opening
            || unbrella == Unbrella.Open)
        {
            unbrella = Unbrella.None;
        }
        // Landing mid-combo locks movement and forces Attack; anything else, including an up
        // attack, fully recovers.
        if (part == 1 || part == 2 || part == 4)
        {
            character.AttackBanMove = true;
            character.DropFloat = false;
            unbrella = Unbrella.Attack;
            character.DropFloat = false;
        }
        else
        {
            Recover0();
        }
    }

    /// <summary>
    /// 跳跃
    /// </summary>
    protected override void Jump()
    {
        // Only a jump from the ground resets the weapon; in the air the current attack keeps
        // running.
        if (character.Ground)
        {
            Recover0();
        }
    }


    /// <summary>
    /// 恢复初始化设置
    /// </summary>
    protected override void Recover0()
    {
        if (unbrella != Unbrella.Take)
        {
            unbrella = Unbrella.None;
        }
        part = 0;
        character.Attacking = false;
        character.AttackBanMove = false;
        isPushAttackKey = false;
        character.DropFloat = false;
        character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.NoAttack;
        base.Recover0();
    }

    public void NoAttackUnbrellaState()
    {
        unbrella = Unbrella.None;
        unbrellaStatus = UnbrellaStatus.Close;
    }

    /// <summary>
    /// 爬藤蔓回复状态
    /// </summary>
    private void ClimbRecover()
    {
        if (character.Climbing)
        {
            Recover0();
        }
    }

    /// <summary>
    /// 攻击前置动作回复判定
    /// </summary>
    private void _C1pRecover()
    {
        // Combo chain: C1p goes to C1 with the swing sound, then C1 to C1d; C1d goes on to C1dd
        // (part 2) and C1dd to C1ddd (part 4) only while the key is held. A hurt character stays
        // where it is.
        if (!character.Hurting)
        {
            character.MovementState = CharacterStates.MovementStates.Attack_C1;
            character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_C1;
            Singleton<SoundEffectManager>.Instance.PlaySoundEffect(waveSound[0]);
        }
    }

    /// <summary>
    /// 攻击动作回复判定
    /// </summary>
    private void _C1Recover()
    {
        if (!character.Hurting)
        {
            character.MovementState = CharacterStates.MovementStates.Attack_C1d;
            character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_C1d;
        }
    }

    /// <summary>
    /// 攻击动作回复判定
    /// </summary>
    private void _C1dRecover()
    {
        if (!character.Hurting)
        {
            // A key still held since the press continues the combo, and a released key ends it
            // through Recover0.
            if (isPushAttackKey)
            {
                part = 2;
                character.MovementState = CharacterStates.MovementStates.Attack_C1dd;
                character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_C1dd;
            }
            else if (!isPushAttackKey)
            {
                Recover0();
            }
        }
    }

    /// <summary>
    /// 攻击动作回复判定
    /// </summary>
    private void _C1ddRecover()
    {
        if (!character.Hurting)
        {
            if (isPushAttackKey)
            {
                part = 4;
                character.MovementState = CharacterStates.MovementStates.Attack_C1ddd;
                character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_C1ddd;
            }
            else if (!isPushAttackKey)
            {
                Recover0();
            }
        }
    }

    public override void HitSound(int hitID)
    {
        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(hitSound[hitID]);
        print("雨伞攻击声音");
    }

    protected override void Hurt()
    {

        // Unlike Recover0, this also clears Take, does not call base.Recover0 and removes the
        // spawned umbrella effects.
        part = 0;
        character.Attacking = false;
        character.AttackBanMove = false;
        isPushAttackKey = false;
        unbrella = Unbrella.None;
        character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.NoAttack;
        character.DropFloat = false;
        unbrellaWeapon_FXManagerScript.DestoryFX();
    }

    public override void HitEffect(int hitID, GameObject WeaponGameObject, GameObject otherGameObject, HitScriptOption setHitScriptOption)
    {
        // A hitID 3 strike on an ammo-type hurt target switches to the defense state and skips the
        // strike effect.
        if (hitID == 3 && otherGameObject.GetComponent<BaseHurtScript>().hurtType == HurtType.Ammo)
        {
            character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Defense_C1;
        }
        else
        {
            base.HitEffect(hitID, WeaponGameObject, otherGameObject, setHitScriptOption);
            print("雨伞攻击效果");
        }
    }

    protected override void StrikeFXPlay(int hitID, GameObject WeaponGameObject, GameObject otherGameObject, HitScriptOption setHitScriptOption)
    {
        // hitIDs 0 and 1 use the first effect and 2 uses the second; any other ID falls back to
        // the first.
        GameObject getHitEffect = hitEffects[0];
        if (hitID == 0 || hitID == 1)
        {
            print("执行特效1");
            getHitEffect = hitEffects[0];
        }
        else if (hitID == 2)
        {
            print("执行特效2");
            getHitEffect = hitEffects[1];
        }


        // Spawned with this weapon's object as source and the struck object as target, lit by the
        // prefab's light from GetLight2D.
        Singleton<StrikeFXPoolSpawner>.Instance.Spawn(getHitEffect.GetComponent<Animator>().runtimeAnimatorController, gameObject,
            otherGameObject,
            setHitScriptOption, GetLight2D(getHitEffect));
    }

}
