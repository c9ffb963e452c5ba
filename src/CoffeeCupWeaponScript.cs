/*
 * Coffee cup sub-weapon with two uses: holding up on the ground starts a CoffeeTime drink that
 * calls character.Recover(10, 1), and otherwise it is thrown with Attack_A1. Its first hit marks
 * the cup broken, frees its hit effect and switches to the second animator controller. The next
 * Recover0 then removes the weapon from the character and destroys it. Creating the weapon also
 * spawns its batch of coffee water balls.
 */
using SolratroAdventure;
using UnityEngine;

public class CoffeeCupWeaponScript : SolratroBaseWeaponScript
{
    /// <summary>
    /// Set true when the sub-attack key is released. Only the throw clears it, so the drink does
    /// not need a release.
    /// </summary>
    [SerializeField]
    bool wasReleasedThisFrame = true;

    [SerializeField]
    private GameObject _coffeeWaterBallObj;

    [SerializeField]
    private GameObject CoffeeWaterBallGroup;

    [SerializeField]
    private int _coffeeWaterBallCreateCount = 15;

    //CupMode
    [Header("---------------CupMode-----------------")]
    [SerializeField]
    protected bool isBroken;

    [SerializeField]
    RuntimeAnimatorController[] runtimeAnimatorController;

    [SerializeField]
    GameObject hitEffectObj;

    void Start()
    {
        CreateFun();
    }

    void Update()
    {
        if (Singleton<SolratroInput>.Instance.SubAttackKeyUp())
        {
            wasReleasedThisFrame = true;
        }
    }

    protected override void Recover0()
    {
        // An unbroken cup that was the last weapon used returns to idle and fires sub-attack event
        // 0; the weapon-slot state is reset either way.
        if (GetLastWeaponName() == weaponName && !isBroken)
        {
            part = 0;
            character.AttackBanMove = false;
            character.Attacking = false;

            character.GetComponent<SolratroAdventure.Character>().AddSubAttackEvent(0);
        }
            character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.NoAttack;

        // A broken cup is taken off the character, its flags are cleared and its GameObject is
        // destroyed.
        if (isBroken)
        {
            RemoveFun();
            character.SubWeapon = null;
            character.Attacking = false;
            character.AttackBanMove = false;
            RemoveAndNoWeapon();
            Destroy(gameObject);
        }
    }

    private void RecoverNoAttackAnim()
    {
        animator.Play("NoAttack");
    }

    protected override void SubAttack()
    {
        // Climbing or picking up an item blocks both uses.
        if (character.Climbing || character.GetItemState) return;

        // The drink needs the up key, ground contact and no attack in progress. If any of these
        // checks fails, the throw branch is tried, and it does not require ground.
        if (Singleton<SolratroInput>.Instance.UpKey() && isCanAttack && part == 0 && !character.Attacking && character.Ground && wasReleasedThisFrame)
        {
            ChangedWeaponAnimation();
            SetLastWeaponName();
            spriteRenderer.enabled = true;
            part = 1;

            character.Attacking = true;
            character.MovementState = CharacterStates.MovementStates.CoffeeTime;
            character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.CoffeeTime;

            character.Recover(10, 1);

            isCanAttack = false;
        }
        else if (isCanAttack && part == 0 && !character.Attacking && wasReleasedThisFrame)
        {
            ChangedWeaponAnimation();
            SetLastWeaponName();
            spriteRenderer.enabled = true;
            part = 1;
            character.Attacking = true;
            character.MovementState = CharacterStates.MovementStates.Attack_A1;
            character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_A1;

            wasReleasedThisFrame = false;
            isCanAttack = false;

            Singleton<SoundEffectManager>.Instance.PlaySoundEffect(waveSound[0]);
            Singleton<SoundEffectManager>.Instance.PlaySoundEffect(waveSound[1]);

        }


        if (character.Ground && part > 0)
        {
            character.AttackBanMove = true;
        }
    }

    public override void HitEffect(int hitID, GameObject WeaponGameObject, GameObject otherGameObject, HitScriptOption setHitScriptOption)
    {
        print("咖啡杯子攻击效果");

        // The first hit decides that the cup breaks; Recover0 acts on it later.
        isBroken = true;

        // Unparented so the effect outlives the cup's destruction.
        hitEffectObj.transform.parent = null;
        hitEffectObj.SetActive(true);

        // Progress is read before the controller swap, and the A1 clip restarts at that same point
        // in the new controller, so 0.4 stays 0.4.
        float normalizedTime = GetNormalizedTime();

        animator.runtimeAnimatorController = runtimeAnimatorController[1];
        if (character.MovementState == CharacterStates.MovementStates.Attack_A1)
        {
            animator.Play("Attack_A1",0, normalizedTime);
        }
    }

    private float GetNormalizedTime() 
    {
        animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
        return animatorStateInfo.normalizedTime;
    }

    protected override void Hurt()
    {
        base.Hurt();
        Recover0();
    }
    #region 杯子攻击1
    void _A1Recover()
    {
        Recover0();
    }
    #endregion

    protected override void CreateFun()
    {
        base.CreateFun();

        CreateCoffeeWaterBall();
    }




    private void CreateCoffeeWaterBall() 
    {
        // Each ball is parented under the group before its Start runs, because Start looks up
        // ReferenceAngle under the parent and then detaches. Each ball also receives the
        // character's item manager.
        for (int i = 0; i < _coffeeWaterBallCreateCount; i++)
        {
            GameObject waterBall = Instantiate(_coffeeWaterBallObj, CoffeeWaterBallGroup.transform.position, Quaternion.identity);
            waterBall.transform.parent = CoffeeWaterBallGroup.transform;
            waterBall.GetComponent<CoffeeWaterBallScript>().characterItemManager = character.characterItemManager;
            waterBall.SetActive(true);
        }
    }

    public override void HitSound(int hitID)
    {
        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(hitSound[hitID]);
        print("杯子攻击声音");
    }
}
