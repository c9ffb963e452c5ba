/*
 * Drives a throwable cup held as a sub weapon. A sub-attack press starts one Attack_A1 swing,
 * which also becomes a throw if the up key is held, and Recover0 ends the swing. A hit or a throw
 * marks the cup broken, and the next Recover0 detaches the cup from the character and destroys it.
 * wasReleasedThisFrame is set on key release and cleared by each swing, so a held key cannot
 * repeat the swing, and isCanAttack returns 0.05 seconds after each recovery.
 */
using SolratroAdventure;
using UnityEngine;

public class CupWeaponScript : SolratroBaseWeaponScript
{
    /// <summary>
    /// Write-only setter that lets other code mark the cup broken, so the next Recover0 destroys
    /// it.
    /// </summary>
    public bool Broken
    {
        set
        {
            isBroken = value;
        }
    }

    [SerializeField]
    private CupState cupState;

    [SerializeField]
    private RuntimeAnimatorController[] runtimeAnimatorController;

    /// <summary>
    /// Starts true so the first press can swing. It is cleared when a swing starts and set again
    /// only when the sub-attack key is released.
    /// </summary>
    [SerializeField]
    private bool wasReleasedThisFrame = true;

    [Header("---------------CupMode-----------------")]
    [SerializeField]
    protected bool isBroken = false;

    [SerializeField]
    private GameObject hitEffectObj;

    [SerializeField]
    private GameObject throwCupobj;

    [SerializeField]
    private ThrowCupWeaponScript throwCupScript;

    [SerializeField]
    private bool isThrow;

    private void Start()
    {
        CreateFun();
    }

    protected override void CreateFun()
    {
        base.CreateFun();
        // throwCupScript must be assigned before Start or this line throws. The thrown cup is
        // given this weapon's character.
        throwCupScript.SetCharacter = character;
    }

    private void Update()
    {
        RecoverAttack();
    }

    private void RecoverAttack()
    {
        ClimbRecover();

        if (Singleton<SolratroInput>.Instance.SubAttackKeyUp()) wasReleasedThisFrame = true;
    }

    private void FixedAnim()
    {
    }

    private void ClimbRecover()
    {
        // Climbing cancels any swing on every frame.
        if (character.Climbing) Recover0();
    }

    protected override void OnGround()
    {
        Recover0();
    }

    protected override void Jump()
    {
        // A jump from the ground cancels the swing, but a jump while airborne leaves the swing
        // running.
        if (character.Ground) Recover0();
    }

    /// <summary>
    /// Left empty, so the main attack key does nothing with the cup.
    /// </summary>
    public override void Attack()
    {
    }

    protected override void SubAttack()
    {
        if (!character.Climbing)
        {
            if (isCanAttack)
            {
                // A new swing needs part 0, no attack in progress, and a character that is not
                // already in Attack_A1. The weapon's own state must also be NoAttack or Null.
                if (part == 0 && !character.Attacking && character.MovementState != CharacterStates.MovementStates.Attack_A1)
                {
                    if (character.WeaponState[WeaponAnimID] == CharacterStates.MovementStates.NoAttack ||
                        character.WeaponState[WeaponAnimID] == CharacterStates.MovementStates.Null)
                    {
                        if (wasReleasedThisFrame)
                        {
                            ChangedWeaponAnimation();
                            SetLastWeaponName();
                            // Holding up at the moment of the swing makes it a throw, and ThrowCup
                            // acts on this flag.
                            if (Singleton<SolratroInput>.Instance.UpKey()) isThrow = true;
                            else isThrow = false;
                            spriteRenderer.enabled = true;
                            part = 1;
                            character.Attacking = true;
                            character.MovementState = CharacterStates.MovementStates.Attack_A1;
                            character.WeaponState[WeaponAnimID] = CharacterStates.MovementStates.Attack_A1;
                            wasReleasedThisFrame = false;
                            // Blocks further swings until RecoverCanAttack runs, which Recover0
                            // schedules.
                            isCanAttack = false;

                            Singleton<SoundEffectManager>.Instance.PlaySoundEffect(waveSound[0]);
                            // A throw plays a second swing sound on top of the first.
                            if (isThrow) Singleton<SoundEffectManager>.Instance.PlaySoundEffect(waveSound[1]);
                        }
                    }
                }
            }

            // Runs on every call while not climbing, so a grounded character stays locked in place
            // while part is above 0.
            if (character.Ground && part > 0)
            {
                character.AttackBanMove = true;
            }
        }
    }

    protected override void SubAttackReleased()
    {
    }

    private void _A1Recover()
    {
        Recover0();
    }

    protected override void Recover0()
    {
        // The character's shared attack flags are reset only when SetLastWeaponName last recorded
        // this cup. This way, recovering the cup does not clear another weapon's attack.
        if (GetLastWeaponName() == weaponName)
        {
            part = 0;
            character.AttackBanMove = false;
            character.Attacking = false;
            spriteRenderer.enabled = false;
            RecoverNoAttackAnim();
        }

        // The weapon's own state slot is reset in every case.
        character.WeaponState[WeaponAnimID] = CharacterStates.MovementStates.NoAttack;

        // isCanAttack returns after 0.05 seconds, so a new swing cannot start during the recovery
        // itself.
        Invoke("RecoverCanAttack", 0.05f);

        // Destroy takes effect at the end of the frame, so the resets below and base.Recover0
        // still run on this call.
        if (isBroken)
        {
            RemoveFun();
            character.SubWeapon = null;
            Destroy(gameObject);
        }

        isThrow = false;

        base.Recover0();
    }

    private void RecoverCanAttack()
    {
        isCanAttack = true;
    }

    private void RecoverNoAttackAnim()
    {
        animator.Play("NoAttack");
    }

    public override void HitSound(int hitID)
    {
        SoundEffectManager.Instance.PlaySoundEffect(hitSound[hitID]);
        print("杯子攻击声音");
    }

    public override void HitEffect(int hitID, GameObject WeaponGameObject, GameObject otherGameObject, HitScriptOption setHitScriptOption)
    {
        print("杯子攻击效果");
        isBroken = true;

        // Unparenting keeps the hit effect from being destroyed along with the cup.
        hitEffectObj.transform.parent = null;
        hitEffectObj.SetActive(true);
        // The playback position is read before the controller swap because assigning a controller
        // resets the animator's state. A swing hit at 0.4 of its clip resumes at 0.4 with the
        // broken-cup controller.
        float time = GetNormalizedTime();
        animator.runtimeAnimatorController = runtimeAnimatorController[1];
        if (character.MovementState == CharacterStates.MovementStates.Attack_A1) animator.Play("Attack_A1", 0, time);
    }

    private float GetNormalizedTime()
    {
        animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
        return animatorStateInfo.normalizedTime;
    }

    public void ChangedRuntimeAnimatorController()
    {
        // Normal maps to controller slot 0 and Break to slot 1. Any other state leaves the
        // controller as it is.
        switch (cupState)
        {
            case CupState.Normal:
                animator.runtimeAnimatorController = runtimeAnimatorController[0];
                break;
            case CupState.Break:
                animator.runtimeAnimatorController = runtimeAnimatorController[1];
                break;
        }
    }

    protected override void Hurt()
    {
        base.Hurt();
        // A hurt cancels the swing, and if the cup is already broken it also destroys it.
        Recover0();
        isThrow = false;
    }

    private void ThrowCup()
    {
        // Does nothing unless the swing began as a throw. Otherwise it hides the held cup, shows
        // the thrown cup and spends one durability, and Recover0 later destroys this object
        // because the cup is marked broken.
        if (isThrow)
        {
            spriteRenderer.enabled = false;
            isBroken = true;
            throwCupobj.SetActive(true);
            Durability--;
        }
    }
}
