/*
 * Runs a keyboard combo as a state machine over part and the character's states. Attack enters
 * Attack_B1p with part 1, and the _B*Recover steps move the combo through B1 and B2. A press
 * buffered during the combo loops it back to B1; otherwise it ends in B2d and Recover0. A new
 * press counts only after a key release, and isPushAttackKey holds a press made mid-combo. Each
 * hit spawns a falling key from a pool that Start initializes, drawing on limited per-key
 * counters.
 */
using SolratroAdventure;
using UnityEngine;

public class KeyboardWeaponScript : SolratroBaseWeaponScript
{
    [SerializeField]
    private bool wasReleasedThisFrame = true;

    private int otherKey = 138;
    /// <summary>
    /// These are budgets for key types 1 to 4 in HitEffect. Each spawn of a type spends one unit,
    /// and type 0 is used once that budget is empty.
    /// </summary>
    private int ctrlKey = 2;
    private int shiftKey = 2;
    private int spaceKey = 1;
    private int enterKey = 1;

    [SerializeField]
    private bool isPushAttackKey;

    private void Start()
    {
        CreateFun();
        BasePoolSpawner<KeyparsDropEffectPool, BaseEffectScript, KeyparsDropEffectPoolSpawner>.Instance.Initialization();
    }

    private void Update()
    {
        // Cached each frame so Attack can check how far the current animation has played.
        animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);

        RecoverAttack();
    }

    public override void Attack()
    {
        if (!character.Climbing && AttackCondition())
        {
            // A fresh combo needs part 0, a release since the last press, and no other attack
            // running.
            if (part == 0 && wasReleasedThisFrame && !character.Attacking)
            {
                ChangedWeaponAnimation();
                SetLastWeaponName();
                part = 1;
                character.Attacking = true;
                character.MovementState = CharacterStates.MovementStates.Attack_B1p;
                character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_B1p;
                character.BodyBanRotation = true;
                spriteRenderer.enabled = true;
            }
            else if (part == 1)
            {
                // During B1 a new press is only buffered, and _B2Recover reads it.
                if (wasReleasedThisFrame) isPushAttackKey = true;
            }
            else if (part == 2 && animatorStateInfo.normalizedTime > 0.1f && wasReleasedThisFrame)
            {
                isPushAttackKey = true;
            }

            if (character.Ground && part > 0)
            {
                character.AttackBanMove = true;
            }
        }

        // Cleared on every call, even when nothing started. A press swallowed by the conditions
        // above therefore still needs a release before the next press counts.
        wasReleasedThisFrame = false;
    }

    /// <summary>
    /// Moves from the B1p windup into B1 and discards any press made during the windup.
    /// </summary>
    private void _B1pRecover()
    {
        character.MovementState = CharacterStates.MovementStates.Attack_B1;
        character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_B1;
        isPushAttackKey = false;
        SoundEffectManager.Instance.PlaySoundEffect(waveSound[0]);
        character.AttackBanMove = true;
    }

    /// <summary>
    /// The end of B1 always advances to B2 with part 2.
    /// </summary>
    private void _B1Recover()
    {
        part = 2;
        character.MovementState = CharacterStates.MovementStates.Attack_B2;
        character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_B2;
        SoundEffectManager.Instance.PlaySoundEffect(waveSound[0]);
    }

    private void _B2Recover()
    {
        // A buffered press sends the combo back to B1 with part 1, so repeated presses alternate
        // B1 and B2. Without a press the combo goes to B2d with part 3, where Attack no longer
        // buffers presses.
        if (isPushAttackKey)
        {
            part = 1;
            character.MovementState = CharacterStates.MovementStates.Attack_B1;
            character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_B1;
            SoundEffectManager.Instance.PlaySoundEffect(waveSound[0]);
            character.AttackBanMove = true;
        }
        else if (!isPushAttackKey)
        {
            part = 3;
            character.MovementState = CharacterStates.MovementStates.Attack_B2d;
            character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.Attack_B2d;
            character.AttackBanMove = true;
        }

        // Cleared so each loop needs a new press.
        isPushAttackKey = false;
    }

    public void AttackCanMove()
    {
        character.AttackBanMove = false;
    }

    public void AttackBanMove()
    {
        if (character.Ground)
        {
            character.AttackBanMove = true;
        }
    }

    private void _B2dRecover()
    {
        Recover0();
    }

    private void RecoverAttack()
    {
        ClimbRecover();

        if (Singleton<SolratroInput>.Instance.AttackKeyUp()) wasReleasedThisFrame = true;
    }

    private void ClimbRecover()
    {
        if (character.Climbing)
        {
            Recover0();
        }
    }

    protected override void OnGround()
    {
        // Landing mid-combo locks movement, and landing while idle changes nothing.
        if (part != 0)
        {
            character.AttackBanMove = true;
        }
    }

    protected override void Recover0()
    {
        character.BodyBanRotation = false;
        part = 0;
        character.Attacking = false;
        character.AttackBanMove = false;
        isPushAttackKey = false;
        spriteRenderer.enabled = false;

        character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.NoAttack;

        base.Recover0();
    }

    protected override void Climb()
    {
        Recover0();
        character.Scale(character.MoveSpeed);
    }

    protected override void Jump()
    {
        // Jumping frees movement but keeps the combo running.
        character.AttackBanMove = false;
    }

    /// <summary>
    /// Resets the combo like Recover0, except that the sprite renderer stays enabled and
    /// base.Recover0 is not called.
    /// </summary>
    protected override void Hurt()
    {
        base.Hurt();
        character.BodyBanRotation = false;
        part = 0;
        character.Attacking = false;
        character.AttackBanMove = false;
        isPushAttackKey = false;

        character.WeaponState[weaponAnimID] = CharacterStates.MovementStates.NoAttack;
    }

    public override void HitSound(int hitID)
    {
        SoundEffectManager.Instance.PlaySoundEffect(hitSound[hitID]);
        print("键盘攻击声音");
    }

    public override void HitEffect(int hitID, GameObject WeaponGameObject, GameObject otherGameObject, HitScriptOption setHitScriptOption)
    {
        // Integer Random.Range excludes the upper bound, so ran is 0 to 4. For example, ran 2 with
        // shiftKey 2 lowers shiftKey to 1 and spawns type 2. With shiftKey 0, ran becomes 0 and
        // type 0 spawns, since type 0 has no budget.
        int ran = Random.Range(0, 5);
        switch (ran)
        {
            case 0:
                break;
            case 1:
                if (ctrlKey > 0) ctrlKey--;
                else ran = 0;
                break;
            case 2:
                if (shiftKey > 0) shiftKey--;
                else ran = 0;
                break;
            case 3:
                if (spaceKey > 0) spaceKey--;
                else ran = 0;
                break;
            case 4:
                if (enterKey > 0) enterKey--;
                else ran = 0;
                break;
        }

        if (ran > 4) ran = 0;

        // The type picks the key sprite, and the effect is placed relative to the character.
        BasePoolSpawner<KeyparsDropEffectPool, BaseEffectScript, KeyparsDropEffectPoolSpawner>.Instance.Spawn(ran, character.gameObject);
        base.HitEffect(hitID, WeaponGameObject, otherGameObject, setHitScriptOption);
    }
}
