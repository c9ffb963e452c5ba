/*
 * Turns a Character's MovementState into animator state names. PlayAnim(MovementStates) switches
 * on the state and calls one Play helper, which stores the name in animName and passes it to a
 * string PlayAnim overload. Both string overloads are empty here, so each subclass decides which
 * Animators receive the name and how. Hurt-type clips go through the two-argument overload with a
 * start time of 0, and all other clips go through the one-argument overload. HurtAnimation is a
 * separate path: it reads character.MovementState itself, plays the matching hit clip on
 * baseAnimator's first layer, and then plays HurtWhite on layer 1.
 */
using UnityEngine;
using SolratroAdventure;

/// <summary>
/// Nothing here checks the serialized fields for null. HurtAnimation dereferences character and
/// baseAnimator directly, so both must be assigned in the inspector before it runs.
/// </summary>
public class CharacterAnimationScript : MonoBehaviour
{
    /// <summary>
    /// HurtAnimation plays hit clips on this Animator's layer 0 and HurtWhite on its layer 1, so
    /// its controller needs those state names on those layers for the calls to have an effect.
    /// </summary>
    [SerializeField]
    protected Animator baseAnimator;
    /// <summary>
    /// Name of the clip most recently requested through a Play helper; HurtAnimation does not
    /// update it. It is written before the overload runs, so an override that reads it already sees
    /// the new name. SolratroCharacterAnimationScript replays it when clothes or the weapon change.
    /// </summary>
    [SerializeField]
    protected string animName;
    /// <summary>
    /// Source of MovementState, read both by HurtAnimation and by the subclasses' change checks
    /// that feed the switch.
    /// </summary>
    [SerializeField]
    protected Character character;

    /// <summary>
    /// Empty. The subclasses in this document declare their own Start and Update, and those hold
    /// the per-frame polling and, in some, the eventHurt hookup.
    /// </summary>
    void Start()
    {

    }
    void Update()
    {

    }
    /// <summary>
    /// Hit reaction that plays clips directly on baseAnimator instead of through the PlayAnim
    /// overloads, so it bypasses any subclass routing and leaves animName unchanged. Three
    /// subclasses subscribe it to character.eventHurt in Start.
    /// </summary>
    public virtual void HurtAnimation()
    {
        // Each check compares against a different state, so unless MovementState changes between
        // reads, at most one layer-0 clip is chosen. States not listed, such as Hurt_Hurt or Idle,
        // get no layer-0 clip and only the overlay at the end.
        if (character.MovementState.Equals(CharacterStates.MovementStates.Hurt))
        {
            // Layer 0 restarts at normalized time 0, so a repeat hit replays the clip from its
            // start even if it is already playing.
            baseAnimator.Play("Hurt", 0, 0);
        }
        if (character.MovementState.Equals(CharacterStates.MovementStates.Hurt_Back))
        {
            baseAnimator.Play("Hurt_Back", 0, 0);

        }
        if (character.MovementState.Equals(CharacterStates.MovementStates.Hurt_Duck))
        {
            baseAnimator.Play("Hurt_Duck", 0, 0);

        }
        if (character.MovementState.Equals(CharacterStates.MovementStates.Hurt_Duck_Back))
        {
            baseAnimator.Play("Hurt_Duck_Back", 0, 0);

        }
        if (character.MovementState.Equals(CharacterStates.MovementStates.Defeat))
        {
            baseAnimator.Play("Defeat", 0, 0);

        }
        if (character.MovementState.Equals(CharacterStates.MovementStates.Defeat_P2))
        {
            baseAnimator.Play("Defeat_P2", 0, 0);

        }
        if (character.MovementState.Equals(CharacterStates.MovementStates.Running_To_Hurt))
        {
            // Keeps the phase of the clip layer 0 is already on, so the run turns into the hurt
            // run without a jump. For example, a run at 0.4 of its cycle continues as
            // Running_To_Hurt at 0.4.
            AnimatorStateInfo animatorStateInfo = baseAnimator.GetCurrentAnimatorStateInfo(0);
            baseAnimator.Play("Running_To_Hurt", 0, animatorStateInfo.normalizedTime);

        }
        // Runs for every state, including those with no clip above, and restarts HurtWhite on
        // layer 1 at 0 on each call, so every hit retriggers the overlay.
        baseAnimator.Play("HurtWhite", 1, 0);
    }

    /// <summary>
    /// Each helper sets animName first and then requests the clip by the same string, so the two
    /// always match after a helper returns. Most names equal the helper's suffix, and the
    /// exceptions are noted where they occur.
    /// </summary>
    protected void PlayAttack_Defeat()
    {
        animName = "Defeat";
        PlayAnim("Defeat");
    }
    protected void PlayAttack_Defeat_P2()
    {
        animName = "Defeat_P2";
        PlayAnim("Defeat_P2");
    }
    /// <summary>
    /// The Dashing state is shown with the Sprint clip, not a clip named after the state.
    /// </summary>
    protected void PlayAttack_Dash()
    {
        animName = "Sprint";
        PlayAnim("Sprint");
    }
    protected void PlayAttack_UpA1()
    {
        animName = "Attack_UpA1";
        PlayAnim("Attack_UpA1");
    }
    protected void PlayAttack_D1l()
    {
        animName = "Attack_D1l";
        PlayAnim("Attack_D1l");
    }
    protected void PlayAttack_D1()
    {
        animName = "Attack_D1";
        PlayAnim("Attack_D1");
    }
    protected void PlayAttack_D1p()
    {
        animName = "Attack_D1p";
        PlayAnim("Attack_D1p");
    }
    protected void PlayAttack_D2()
    {
        animName = "Attack_D2";
        PlayAnim("Attack_D2");
    }
    protected void PlayAttack_D2d()
    {
        animName = "Attack_D2d";
        PlayAnim("Attack_D2d");
    }
    protected void PlayAttack_C1()
    {
        animName = "Attack_C1";
        PlayAnim("Attack_C1");
    }
    protected void PlayAttack_C1p()
    {
        animName = "Attack_C1p";
        PlayAnim("Attack_C1p");
    }
    protected void PlayAttack_C1d()
    {
        animName = "Attack_C1d";
        PlayAnim("Attack_C1d");
    }
    protected void PlayAttack_C1dd()
    {
        animName = "Attack_C1dd";
        PlayAnim("Attack_C1dd");
    }
    protected void PlayAttack_C1ddd()
    {
        animName = "Attack_C1ddd";
        PlayAnim("Attack_C1ddd");
    }
    protected void PlayDefense_C1()
    {
        animName = "Defense_C1";
        PlayAnim("Defense_C1");
    }
    protected void PlayEat_A1()
    {
        animName = "Eat_A1";
        PlayAnim("Eat_A1");
    }
    protected void PlayEat_A2()
    {
        animName = "Eat_A2";
        PlayAnim("Eat_A2");
    }
    protected void PlayEat_B1()
    {
        animName = "Eat_B1";
        PlayAnim("Eat_B1");
    }
    protected void PlayAttack_B1()
    {
        animName = "Attack_B1";
        PlayAnim("Attack_B1");
    }
    protected void PlayAttack_B1p()
    {
        animName = "Attack_B1p";
        PlayAnim("Attack_B1p");
    }
    protected void PlayAttack_B2()
    {
        animName = "Attack_B2";
        PlayAnim("Attack_B2");
    }
    protected void PlayAttack_B2d()
    {
        animName = "Attack_B2d";
        PlayAnim("Attack_B2d");
    }
    protected void PlayAttack_A3()
    {
        animName = "Attack_A3";
        PlayAnim("Attack_A3");
    }
    protected void PlayAttack_A3p()
    {
        animName = "Attack_A3p";
        PlayAnim("Attack_A3p");
    }
    protected void PlayAttack_A3d()
    {
        animName = "Attack_A3d";
        PlayAnim("Attack_A3d");
    }
    protected void PlayAttack_A2d()
    {
        animName = "Attack_A2d";
        PlayAnim("Attack_A2d");
    }
    protected void PlayAttack_A2()
    {
        animName = "Attack_A2";
        PlayAnim("Attack_A2");
    }
    protected void PlayAttack_A1d()
    {
        animName = "Attack_A1d";
        PlayAnim("Attack_A1d");
    }
    protected void PlayAttack_A1()
    {
        animName = "Attack_A1";
        PlayAnim("Attack_A1");
    }
    protected void PlayAttack_A1p()
    {
        animName = "Attack_A1p";
        PlayAnim("Attack_A1p");
    }
    protected void PlayAttack_A1p_1X()
    {
        animName = "Attack_A1p_1X";
        PlayAnim("Attack_A1p_1X");
    }
    protected void PlayAttack_P1()
    {
        animName = "Attack_P1";
        PlayAnim("Attack_P1");
    }
    protected void PlayAttack_P1_D()
    {
        animName = "Attack_P1_D";
        PlayAnim("Attack_P1_D");
    }
    protected void PlayAttack_P1d()
    {
        animName = "Attack_P1d";
        PlayAnim("Attack_P1d");
    }
    protected void PlayAttack_P1_D_d()
    {
        animName = "Attack_P1_D_d";
        PlayAnim("Attack_P1_D_d");
    }
    protected void PlayClimbPre()
    {
        animName = "ClimbPre";
        PlayAnim("ClimbPre");
    }
    /// <summary>
    /// The Climbing state plays the clip named Climb.
    /// </summary>
    protected void PlayClimbing()
    {
        animName = "Climb";
        PlayAnim("Climb");
    }
    protected void PlayClimbingDrop()
    {
        animName = "ClimbDrop";
        PlayAnim("ClimbDrop");
    }
    /// <summary>
    /// Jumping maps to JumpUp, and Dangling below maps to JumpDown.
    /// </summary>
    protected void PlayJump()
    {
        animName = "JumpUp";
        PlayAnim("JumpUp");
    }
    protected void PlayDangling()
    {
        animName = "JumpDown";
        PlayAnim("JumpDown");
    }
    protected void PlayIdle()
    {
        animName = "Idle";
        PlayAnim("Idle");
    }
    protected void PlayIdle_Hurt()
    {
        animName = "Idle_Hurt";
        PlayAnim("Idle_Hurt");
    }
    protected void PlayWalk()
    {
        animName = "Walk";
        PlayAnim("Walk");
    }
    protected void PlayDWalk()
    {
        animName = "DWalk";
        PlayAnim("DWalk");
    }
    protected void PlayRun()
    {
        animName = "Run";
        PlayAnim("Run");
    }
    protected void PlayRun_Hurt()
    {
        animName = "Run_Hurt";
        PlayAnim("Run_Hurt");
    }
    /// <summary>
    /// The clip name here is Running_To_Hurt, not Run_To_Hurt. Unlike the same state in
    /// HurtAnimation, this path uses the one-argument overload and so passes no start time.
    /// </summary>
    protected void PlayRun_To_Hurt()
    {
        animName = "Running_To_Hurt";
        PlayAnim("Running_To_Hurt");
    }
    protected void PlayCrouch()
    {
        animName = "Crouch";
        PlayAnim("Crouch");
    }
    protected void PlayCrouchMove()
    {
        animName = "CrouchMove";
        PlayAnim("CrouchMove");
    }
    /// <summary>
    /// Fallback clip for the block of states at the end of the switch that have no clip of their
    /// own.
    /// </summary>
    protected void PlayNoAttack()
    {
        animName = "NoAttack";
        PlayAnim("NoAttack");
    }
    /// <summary>
    /// The five Hurt helpers call the two-argument overload with time 0, which lets subclasses add
    /// a hit flash or skip the restart under super armor. A subclass that leaves that overload
    /// empty plays nothing for these states through the switch.
    /// </summary>
    protected void PlayHurt()
    {
        animName = "Hurt";
        PlayAnim("Hurt", 0);
    }
    protected void PlayHurt_Back()
    {
        animName = "Hurt_Back";
        PlayAnim("Hurt_Back", 0);
    }
    protected void PlayHurt_Duck()
    {
        animName = "Hurt_Duck";
        PlayAnim("Hurt_Duck", 0);
    }
    protected void PlayHurt_Duck_Back()
    {
        animName = "Hurt_Duck_Back";
        PlayAnim("Hurt_Duck_Back", 0);
    }
    protected void PlayHurt_Hurt()
    {
        animName = "Hurt_Hurt";
        PlayAnim("Hurt_Hurt", 0);
    }
    /// <summary>
    /// Hurted, unlike the Hurt helpers above, goes through the one-argument overload.
    /// </summary>
    protected void PlayHurted()
    {
        animName = "Hurted";
        PlayAnim("Hurted");
    }
    protected void PlayStandGetItem()
    {
        animName = "StandGetItem";
        PlayAnim("StandGetItem");
    }
    protected void PlayCrouchGetItem()
    {
        animName = "CrouchGetItem";
        PlayAnim("CrouchGetItem");
    }
    protected void PlayCoffeeTime()
    {
        animName = "CoffeeTime";
        PlayAnim("CoffeeTime");
    }
    protected void PlaySkidBack()
    {
        animName = "SkidBack";
        PlayAnim("SkidBack");
    }
    protected void PlaySkidFront()
    {
        animName = "SkidFront";
        PlayAnim("SkidFront");
    }
    protected void PlaySkidBack_Hurt()
    {
        animName = "SkidBack_Hurt";
        PlayAnim("SkidBack_Hurt");
    }
    protected void PlaySkidFront_Hurt()
    {
        animName = "SkidFront_Hurt";
        PlayAnim("SkidFront_Hurt");
    }
    protected void PlayStrike()
    {
        animName = "Strike";
        PlayAnim("Strike");
    }
    protected void PlayStrike_Hurt()
    {
        animName = "Strike_Hurt";
        PlayAnim("Strike_Hurt");
    }
    /// <summary>
    /// Hook for subclasses that receives the clip name from every helper except the five Hurt
    /// helpers. It is empty here, so this base class on its own plays nothing through the switch.
    /// </summary>
    protected virtual void PlayAnim(string stringName)
    {
    }

    /// <summary>
    /// Hook for the Hurt helpers, where time is a normalized start time that those helpers always
    /// pass as 0. The bull and pig overrides ignore it and restart at 0 themselves.
    /// </summary>
    protected virtual void PlayAnim(string stringName, float time)
    {
    }

    /// <summary>
    /// Entry point the subclasses call when MovementState changes. Each case calls exactly one
    /// helper and returns, so one call requests at most one clip name.
    /// </summary>
    public virtual void PlayAnim(CharacterStates.MovementStates movementStates)
    {
        switch (movementStates)
        {
            // Any state not listed in a case lands here and returns without touching animName or
            // any Animator, so the current clip keeps playing.
            default: 
                return;
            case CharacterStates.MovementStates.Hurt:
                PlayHurt();
                return;
            case CharacterStates.MovementStates.Hurt_Back:
                PlayHurt_Back();
                return;
            case CharacterStates.MovementStates.Hurt_Duck:
                PlayHurt_Duck();
                return;
            case CharacterStates.MovementStates.Hurt_Duck_Back:
                PlayHurt_Duck_Back();
                return;
            case CharacterStates.MovementStates.Hurt_Hurt:
                PlayHurt_Hurt();
                return;
            case CharacterStates.MovementStates.Hurted:
                PlayHurted();
                return;
            case CharacterStates.MovementStates.Idle:
                PlayIdle();
                return;
            case CharacterStates.MovementStates.Idle_Hurt:
                PlayIdle_Hurt();
                return;
            case CharacterStates.MovementStates.Walking:
                PlayWalk();
                return;
            case CharacterStates.MovementStates.DWalking:
                PlayDWalk();
                return;
            case CharacterStates.MovementStates.Running:
                PlayRun();
                return;
            case CharacterStates.MovementStates.Running_Hurt:
                PlayRun_Hurt();
                return;
            case CharacterStates.MovementStates.Running_To_Hurt:
                PlayRun_To_Hurt();
                return;
            case CharacterStates.MovementStates.Crouching:
                PlayCrouch();
                return;
            case CharacterStates.MovementStates.CrouchMove:
                PlayCrouchMove();
                return;
            case CharacterStates.MovementStates.ClimbingDrop:
                PlayClimbingDrop();
                return;
            case CharacterStates.MovementStates.Climbing:
                PlayClimbing();
                return;
            case CharacterStates.MovementStates.ClimbPre:
                PlayClimbPre();
                return;
            case CharacterStates.MovementStates.Jumping:
                PlayJump();
                return;
            case CharacterStates.MovementStates.Dangling:
                PlayDangling();
                return;
            case CharacterStates.MovementStates.Dashing:
                PlayAttack_Dash();
                return;
            case CharacterStates.MovementStates.Defeat:
                PlayAttack_Defeat();
                return;
            case CharacterStates.MovementStates.Defeat_P2:
                PlayAttack_Defeat_P2();
                return;
            case CharacterStates.MovementStates.CoffeeTime:
                PlayCoffeeTime();
                return;
            case CharacterStates.MovementStates.StandGetItem:
                PlayStandGetItem();
                return;
            case CharacterStates.MovementStates.CrouchGetItem:
                PlayCrouchGetItem();
                return;
            case CharacterStates.MovementStates.Attack_A1p:
                PlayAttack_A1p();
                return;
            case CharacterStates.MovementStates.Attack_A1p_1X:
                PlayAttack_A1p_1X();
                return;
            case CharacterStates.MovementStates.Attack_A1:
                PlayAttack_A1();
                return;
            case CharacterStates.MovementStates.Attack_A1d:
                PlayAttack_A1d();
                return;
            case CharacterStates.MovementStates.Attack_A2:
                PlayAttack_A2();
                return;
            case CharacterStates.MovementStates.Attack_A2d:
                PlayAttack_A2d();
                return;
            case CharacterStates.MovementStates.Attack_A3p:
                PlayAttack_A3p();
                return;
            case CharacterStates.MovementStates.Attack_A3:
                PlayAttack_A3();
                return;
            case CharacterStates.MovementStates.Attack_A3d:
                PlayAttack_A3d();
                return;
            case CharacterStates.MovementStates.Attack_B1:
                PlayAttack_B1();
                return;
            case CharacterStates.MovementStates.Attack_B1p:
                PlayAttack_B1p();
                return;
            case CharacterStates.MovementStates.Attack_B2d:
                PlayAttack_B2d();
                return;
            case CharacterStates.MovementStates.Attack_B2:
                PlayAttack_B2();
                return;
            case CharacterStates.MovementStates.Attack_C1:
                PlayAttack_C1();
                return;
            case CharacterStates.MovementStates.Attack_C1p:
                PlayAttack_C1p();
                return;
            case CharacterStates.MovementStates.Attack_C1d:
                PlayAttack_C1d();
                return;
            case CharacterStates.MovementStates.Attack_C1dd:
                PlayAttack_C1dd();
                return;
            case CharacterStates.MovementStates.Attack_C1ddd:
                PlayAttack_C1ddd();
                return;
            case CharacterStates.MovementStates.Attack_D1:
                PlayAttack_D1();
                return;
            case CharacterStates.MovementStates.Attack_D1p:
                PlayAttack_D1p();
                return;
            case CharacterStates.MovementStates.Attack_D1l:
                PlayAttack_D1l();
                return;
            case CharacterStates.MovementStates.Attack_D2:
                PlayAttack_D2();
                return;
            case CharacterStates.MovementStates.Attack_D2d:
                PlayAttack_D2d();
                return;
            case CharacterStates.MovementStates.Attack_P1:
                PlayAttack_P1();
                return;
            case CharacterStates.MovementStates.Attack_P1_D:
                PlayAttack_P1_D();
                return;
            case CharacterStates.MovementStates.Attack_P1d:
                PlayAttack_P1d();
                return;
            case CharacterStates.MovementStates.Attack_P1_D_d:
                PlayAttack_P1_D_d();
                return;
            case CharacterStates.MovementStates.Attack_UpA1:
                PlayAttack_UpA1();
                return;
            case CharacterStates.MovementStates.Defense_C1:
                PlayDefense_C1();
                return;
            case CharacterStates.MovementStates.Eat_A1:
                PlayEat_A1();
                return;
            case CharacterStates.MovementStates.Eat_A2:
                PlayEat_A2();
                return;
            case CharacterStates.MovementStates.Eat_B1:
                PlayEat_B1();
                return;
            case CharacterStates.MovementStates.SkidBack:
                PlaySkidBack();
                return;
            case CharacterStates.MovementStates.SkidFront:
                PlaySkidFront();
                return;
            case CharacterStates.MovementStates.SkidBack_Hurt:
                PlaySkidBack_Hurt();
                return;
            case CharacterStates.MovementStates.SkidFront_Hurt:
                PlaySkidFront_Hurt();
                return;
            case CharacterStates.MovementStates.Strike:
                PlayStrike();
                return;
            case CharacterStates.MovementStates.Strike_Hurt:
                PlayStrike_Hurt();
                return;
            // These states share the NoAttack clip. Attack_A4 is among them, so it has no clip of
            // its own.
            case CharacterStates.MovementStates.NoAttack:
            case CharacterStates.MovementStates.Falling:
            case CharacterStates.MovementStates.LookingUp:
            case CharacterStates.MovementStates.WallClinging:
            case CharacterStates.MovementStates.Jetpacking:
            case CharacterStates.MovementStates.Diving:
            case CharacterStates.MovementStates.Gripping:
            case CharacterStates.MovementStates.Pushing:
            case CharacterStates.MovementStates.DoubleJumping:
            case CharacterStates.MovementStates.WallJumping:
            case CharacterStates.MovementStates.LadderClimbing:
            case CharacterStates.MovementStates.SwimmingIdle:
            case CharacterStates.MovementStates.Gliding:
            case CharacterStates.MovementStates.Flying:
            case CharacterStates.MovementStates.FollowingPath:
            case CharacterStates.MovementStates.LedgeHanging:
            case CharacterStates.MovementStates.LedgeClimbing:
            case CharacterStates.MovementStates.Rolling:
            case CharacterStates.MovementStates.Attack_A4:
                PlayNoAttack();
                return;
        }
    }
}
