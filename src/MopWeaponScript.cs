/*
 * Gives the mop two attacks, chosen by how long the attack key is held. Attack only flags the
 * press, and FixedUpdate fills AccumulatorTime while the key is held. Reaching 1.0 starts the held
 * attack D1p, whose recovery steps loop D1l while the key stays down and durability remains.
 * Releasing the key first starts the quick D2 attack through AttackReleased instead. The Normal or
 * Wet state picks the animator controller, adds an extra swing sound, and shows a wet effect when
 * the held attack ends.
 */
using SolratroAdventure;
using UnityEngine;

public class MopWeaponScript : SolratroBaseWeaponScript
{
    [SerializeField]
    private bool wasReleasedThisFrame = true;

    [SerializeField]
    private bool isPushAttackKey;

    /// <summary>
    /// Filled by AccumulatorSpeed each physics step, so the default 0.1 reaches 1.0 after about ten
    /// steps.
    /// </summary>
    [SerializeField]
    private float AccumulatorTime;

    [SerializeField]
    private float AccumulatorSpeed = 0.1f;

    [SerializeField]
    private MopState mopState;

    [SerializeField]
    public MopState MopState
    {
        get
        {
            return mopState;
        }
        set
        {
            mopState = value;
        }
    }

    [SerializeField]
    private RuntimeAnimatorController[] runtimeAnimatorController;

    [SerializeField]
    private SolratroCharacterAnimationScript solratroCharacterAnimationScript;

    [SerializeField]
    private GameObject wetEffectObj;

    [SerializeField]
    private bool _isReadyToAttack;

    private void Start()
    {
        // The parent must carry this component, because ChangedRuntimeAnimatorController calls it.
        solratroCharacterAnimationScript = transform.parent.GetComponent<SolratroCharacterAnimationScript>();
        CreateFun();
        // Applies the inspector state, so the animator controller matches it from the start.
        SetMopState();
    }

    private void SetMopState()
    {
        if (mopState == global::MopState.Wet)
        {
            mopState = global::MopState.Wet;
            ToWet();
        }
        else if (mopState == global::MopState.Normal)
        {
            mopState = global::MopState.Normal;
            ToNormal();
        }
    }

    private void Update()
    {
        RecoverAttack();
    }

    private void RecoverAttack()
    {
        ClimbRecover();

        // The reset is skipped while timeScale is 0, so a pause does not clear the charge or the
        // press flag.
        if (!(Singleton<SolratroInput>.Instance.AttackKey()) && Time.timeScale != 0)
        {
            AccumulatorTime = 0;
            isPushAttackKey = false;
        }
    }

    private void ClimbRecover()
    {
        if (character.Climbing)
        {
            Recover0();
        }
    }

    private void FixedUpdate()
    {
        if (isPushAttackKey && AccumulatorTime < 1.0f)
        {
            AccumulatorTime += AccumulatorSpeed;
        }

        // part is 2 from the start of the held attack until Recover0, so holding the key longer
        // does not restart it.
        if (AccumulatorTime >= 1.0f && part == 0 && !character.Climbing && AttackCondition())
        {
            NormalAttack();
        }
    }

    protected override void OnGround()
    {
        // Landing during either attack locks movement, while landing when idle runs the full
        // reset.
        if (part == 1 || part == 2)
        {
            character.AttackBanMove = true;
        }
        else
        {
            Recover0();
        }
    }

    protected override void Jump()
    {
        if (character.Ground)
        {
            Recover0();
        }
    }

    public override void Attack()
    {
        // Only flags the press, because the attacks start from FixedUpdate or AttackReleased.
        // _isReadyToAttack makes AttackReleased act only on a release that follows a press seen
        // here.
        isPushAttackKey = true;
        _isReadyToAttack = true;
    }

    public void ToWet()
    {
        mopState = global::MopState.Wet;
        ChangedRuntimeAnimatorController();
    }

    public void ToNormal()
    {
        mopState = global::MopState.Normal;
        ChangedRuntimeAnimatorController();
    }

    public void ChangedRuntimeAnimatorController()
    {
        switch (mopState)
        {
            case global::MopState.Normal:
                animator.runtimeAnimatorController = runtimeAnimatorController[0];
                break;

            case global::MopState.Wet:
                animator.runtimeAnimatorController = runtimeAnimatorController[1];
                break;
        }

        // Lets the character's animation script react to the new controller.
        solratroCharacterAnimationScript.ChangeWeaponState();
    }

    private void NormalAttack()
    {
        ChangedWeaponAnimation();
        SetLastWeaponName();
        part = 2;
        character.Attacking = true;
        character.MovementState = CharacterStates.MovementStates.Attack_D1p;
        character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_D1p;
        if (character.Ground)
        {
            character.AttackBanMove = true;
        }
    }

    protected override void AttackReleased()
    {
        if (!character.Climbing && AttackCondition())
        {
            // A release after the held attack began finds part 2 and does nothing. A release
            // before the charge fills starts D2, unless the character is in its get-item state.
            if (_isReadyToAttack && !character.GetItemState && part == 0 && wasReleasedThisFrame && !character.Attacking)
            {
                ChangedWeaponAnimation();
                SetLastWeaponName();
                part = 1;
                character.Attacking = true;
                character.MovementState = CharacterStates.MovementStates.Attack_D2;
                character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_D2;
                SoundEffectManager.Instance.PlaySoundEffect(waveSound[0]);
                if (mopState == global::MopState.Wet) SoundEffectManager.Instance.PlaySoundEffect(waveSound[1]);
                if (character.Ground) character.AttackBanMove = true;
            }
        }

        // Cleared on every release, so the next release needs a new press.
        _isReadyToAttack = false;
    }

    public override void HitSound(int hitID)
    {
        SoundEffectManager.Instance.PlaySoundEffect(hitSound[hitID]);
        print("拖把攻击声音");
    }

    protected override void Climb()
    {
        base.Climb();
        Recover0();
    }

    private void _D1pRecover()
    {
        character.MovementState = CharacterStates.MovementStates.Attack_D1;
        character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_D1;
        SoundEffectManager.Instance.PlaySoundEffect(waveSound[0]);
        if (mopState == global::MopState.Wet) SoundEffectManager.Instance.PlaySoundEffect(waveSound[1]);
    }

    private void _D1Recover()
    {
        // If the key is still held at the end of D1, the mop loops into D1l while durability
        // remains and stops otherwise.
        if (isPushAttackKey)
        {
            if (Durability > 0)
            {
                character.MovementState = CharacterStates.MovementStates.Attack_D1l;
                character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_D1l;
            }
            else
            {
                Recover0();
            }
        }
        else
        {
            // On release, a wet mop leaves its effect at the mop's own origin.
            if (mopState == global::MopState.Wet)
            {
                wetEffectObj.transform.localPosition = Vector3.zero;
                wetEffectObj.SetActive(true);
            }
            Recover0();
        }
    }

    /// <summary>
    /// Ends the loop, clearing the charge, when the key is released, or when durability is spent.
    /// Otherwise D1l keeps running.
    /// </summary>
    private void _D1lRecover()
    {
        if (!isPushAttackKey)
        {
            AccumulatorTime = 0;
            if (mopState == global::MopState.Wet)
            {
                wetEffectObj.transform.localPosition = Vector3.zero;
                wetEffectObj.SetActive(true);
            }
            Recover0();
        }
        else if (Durability <= 0)
        {
            Recover0();
        }
    }

    private void _D2Recover()
    {
        character.MovementState = CharacterStates.MovementStates.Attack_D2d;
        character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_D2d;
    }

    protected override void Recover0()
    {
        part = 0;
        character.Attacking = false;
        character.AttackBanMove = false;

        character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.NoAttack;

        base.Recover0();
    }

    /// <summary>
    /// Clears the attack and the charge directly, but unlike Recover0 it leaves the weapon state
    /// slot unchanged.
    /// </summary>
    protected override void Hurt()
    {
        part = 0;
        character.Attacking = false;
        character.AttackBanMove = false;
        isPushAttackKey = false;
        AccumulatorTime = 0;
    }

    protected override void StrikeFXPlay(int hitID, GameObject WeaponGameObject, GameObject otherGameObject, HitScriptOption setHitScriptOption)
    {
        // This default is used when hitID matches no case.
        GameObject hitEffect = hitEffects[0];

        try
        {
            // Integer Random.Range excludes the upper bound, so hitID 1 picks entry 0 or 1 and
            // hitID 11 picks entry 4 or 5.
            switch (hitID)
            {
                case 1:
                    hitEffect = hitEffects[Random.Range(0, 2)];
                    break;

                case 2:
                    hitEffect = hitEffects[3];
                    break;

                case 11:
                    hitEffect = hitEffects[Random.Range(4, 6)];
                    break;

                case 12:
                    hitEffect = hitEffects[7];
                    break;
            }

            // Spawns the strike effect from the chosen prefab's animator controller and light. Any
            // exception here ends the call without spawning an effect.
            Singleton<StrikeFXPoolSpawner>.Instance.Spawn(hitEffect.GetComponent<Animator>().runtimeAnimatorController,
                gameObject, otherGameObject, setHitScriptOption, GetLight2D(hitEffect));
        }
        catch { }
    }
}
