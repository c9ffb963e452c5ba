/*
 * Drives a layered character made of many Animators: body parts, face, emote, back pieces, tail,
 * the base body and an optional weapon. All of them play the same clip names so they stay in step.
 * Update replays the switch when MovementState changes, then FlashCheck copies
 * character.Invincible into an isHurt bool on every Animator. It does so only on the frames where
 * that value flips, using the isHurt field as the previous value. ChangeClothes swaps one part's
 * controller from animatorSystemSo and replays animName at the base body's current time. The
 * weapon is assigned from outside and only follows along through ChangeWeaponState and the weapon
 * helpers.
 */
using UnityEngine;
using SolratroAdventure;

public class SolratroCharacterAnimationScript : CharacterAnimationScript
{
    /// <summary>
    /// None of these is null-checked in PlayAnim or FlashCheck, so every one must be assigned.
    /// </summary>
    [SerializeField]
    private Animator head, chest, legs, feet, face, neck, backA, backB, emote, tailAnimator;

    /// <summary>
    /// Write-only setter for the weapon Animator. Until it is set, weapon can be null, which
    /// FlashCheck allows but ChangeWeaponState and the weapon helpers do not.
    /// </summary>
    public Animator Weapon { set => weapon = value; }
    [SerializeField]
    private Animator weapon;
    [SerializeField]
    private AnimatorSystemScriptableObject animatorSystemSo;

    private CharacterStates.CharacterItemConditions characterItemConditions;
    private CharacterStates.MovementStates movementState;
    /// <summary>
    /// x selects the part (0 for head, 1 for chest), y the entry in that part's list and z the
    /// controller within it. For example, (1, 2, 0) gives chest
    /// animatorSystemSo.chest[2].animatorController[0]. Any other x changes no controller, but the
    /// replay still happens.
    /// </summary>
    [SerializeField]
    private Vector3Int ChangeClothesNumber;

    private AnimatorStateInfo animatorStateInfo;
    void Start()
    {
    }
    void Update()
    {
        if (movementState != character.MovementState)
        {
            PlayAnim(character.MovementState);
        }
        FlashCheck();
    }
    /// <summary>
    /// Last value written to the isHurt parameters, so SetBool runs only when Invincible flips
    /// rather than on every frame.
    /// </summary>
    private bool isHurt;
    private void FlashCheck()
    {
        // The hit flash here comes from the isHurt parameter rather than from a HurtWhite layer.
        if (character.Invincible && !isHurt)
        {
            isHurt = true;
            baseAnimator.SetBool("isHurt", true);
            tailAnimator.SetBool("isHurt", true);

            head.SetBool("isHurt", true);
            chest.SetBool("isHurt", true);
            legs.SetBool("isHurt", true);
            feet.SetBool("isHurt", true);
            face.SetBool("isHurt", true);
            neck.SetBool("isHurt", true);
            backA.SetBool("isHurt", true);
            backB.SetBool("isHurt", true);
            emote.SetBool("isHurt", true);
            if (weapon != null)
            {
                weapon.SetBool("isHurt", true);
            }
        }
        else if (!character.Invincible && isHurt)
        {
            isHurt = false;
            baseAnimator.SetBool("isHurt", false);
            tailAnimator.SetBool("isHurt", false);

            head.SetBool("isHurt", false);
            chest.SetBool("isHurt", false);
            legs.SetBool("isHurt", false);
            feet.SetBool("isHurt", false);
            face.SetBool("isHurt", false);
            neck.SetBool("isHurt", false);
            backA.SetBool("isHurt", false);
            backB.SetBool("isHurt", false);
            emote.SetBool("isHurt", false);
            if (weapon != null)
            {
                weapon.SetBool("isHurt", false);
            }
        }
    }
    /// <summary>
    /// Caches the character's current state, which Update compares against on the next frame.
    /// </summary>
    public override void PlayAnim(CharacterStates.MovementStates movementStates)
    {
        movementState = character.MovementState;
        base.PlayAnim(movementStates);
    }
    /// <summary>
    /// Reads the base body's time before the swap. Replaying animName at that time on every part
    /// puts the swapped part back on the current clip in step with the rest. The weapon is not
    /// replayed here.
    /// </summary>
    public void ChangeClothes()
    {
        float normalizedTime = GetNormalizedTime();
        switch (ChangeClothesNumber.x)
        {
            case 0:
                head.runtimeAnimatorController = animatorSystemSo.head[ChangeClothesNumber.y].animatorController[ChangeClothesNumber.z];
                break;
            case 1:
                chest.runtimeAnimatorController = animatorSystemSo.chest[ChangeClothesNumber.y].animatorController[ChangeClothesNumber.z];
                break;
        }
        PlayAnim(animName, normalizedTime);
    }
    /// <summary>
    /// Resyncs only the weapon to animName at the base body's current time, so weapon must be set
    /// first.
    /// </summary>
    public void ChangeWeaponState()
    {
        float normalizedTime = GetNormalizedTime();
        weapon.Play(animName, 0, normalizedTime);
    }

    /// <summary>
    /// Time comes from layer 0 of baseAnimator, and the other parts take it as the reference. For
    /// looping clips the value can exceed 1.
    /// </summary>
    private float GetNormalizedTime()
    {
        animatorStateInfo = baseAnimator.GetCurrentAnimatorStateInfo(0);
        return animatorStateInfo.normalizedTime;
    }
    /// <summary>
    /// True when the name starts with 'A': "Attack_A1" gives true and "Idle" gives false. An empty
    /// string throws, because index 0 does not exist.
    /// </summary>
    private bool WeaponCheck(string stringName)
    {
        if (stringName[0].Equals('A'))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Plays the name on every Animator except the weapon.
    /// </summary>
    protected override void PlayAnim(string stringName)
    {
        head.Play(stringName);
        chest.Play(stringName);
        legs.Play(stringName);
        feet.Play(stringName);
        face.Play(stringName);
        neck.Play(stringName);
        backA.Play(stringName);
        backB.Play(stringName);
        emote.Play(stringName);
        baseAnimator.Play(stringName);
        tailAnimator.Play(stringName);
    }
    /// <summary>
    /// Only Attack_UpA1 and JumpDown drive the weapon, and JumpDown uses the weapon's own
    /// JumpDownTW clip. Any other name leaves the weapon unchanged.
    /// </summary>
    private void TakeWeaponAnim(string stringName)
    {
        switch (stringName)
        {
            case "Attack_UpA1":
                weapon.Play("Attack_UpA1");
                break;
            case "JumpDown":
                weapon.Play("JumpDownTW");
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Each of the three umbrella helpers reacts only to JumpDown, each with its own weapon clip.
    /// </summary>
    private void OpeningUnbrellaAnim(string stringName)
    {
        switch (stringName)
        {
            case "JumpDown":
                weapon.Play("OpeningUnbrella");
                break;
            default:
                break;
        }
    }
    private void OpenedUnbrellaAnim(string stringName)
    {
        switch (stringName)
        {
            case "JumpDown":
                weapon.Play("OpenedUnbrella");
                break;
            default:
                break;
        }
    }
    private void CloseUnbrellaAnim(string stringName)
    {
        switch (stringName)
        {
            case "JumpDown":
                weapon.Play("CloseUnbrella");
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Passes time through to layer 0 on every part except the weapon. The Hurt helpers therefore
    /// start at 0, while ChangeClothes resumes at the base body's time.
    /// </summary>
    protected override void PlayAnim(string stringName, float time)
    {
        head.Play(stringName, 0, time);
        chest.Play(stringName, 0, time);
        legs.Play(stringName, 0, time);
        feet.Play(stringName, 0, time);
        face.Play(stringName, 0, time);
        neck.Play(stringName, 0, time);
        backA.Play(stringName, 0, time);
        backB.Play(stringName, 0, time);
        emote.Play(stringName, 0, time);
        tailAnimator.Play(stringName, 0, time);
        baseAnimator.Play(stringName, 0, time);
    }
}
