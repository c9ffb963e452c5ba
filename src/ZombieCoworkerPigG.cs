/*
 * Pig variant that dashes during its attack. attackMoveSpeed is added to every speed set through
 * SetMoveSpeed. Each frame, AttackMoveFixed keeps the pig walking in its facing during Attack_A1,
 * stops it in Attack_A1d, and drops any leftover push once it walks normally. The attack component
 * reads and writes attackCount to limit repeats.
 */
using SolratroAdventure;
using UnityEngine;

public class ZombieCoworkerPigG : ZombieCoworkerPig
{
    /// <summary>
    /// Number of dash repeats in the current attack; Attack and Hurt reset it to 0.
    /// </summary>
    public int attackCount;
    public float attackMoveSpeed;

    protected override void Attack()
    {
        base.Attack();
        attackCount = 0;
    }

    protected override void SetMoveSpeed(float speed)
    {
        // For example, walk speed 2 plus dash push -6 gives -4.
        _moveSpeed = speed + attackMoveSpeed;
    }
    protected override bool MoveCondition()
    {
        if (!isClimb)
        {
            // Unlike the base rule, Attack_A1 always allows movement, even when attacks ban it, so
            // the dash can travel.
            if (!_isAttackBanMove || (_isAttackBanMove && !_isGround && (isCanCrouchMove || (!isCanCrouchMove && MovementState != CharacterStates.MovementStates.Crouching))|| MovementState == CharacterStates.MovementStates.Attack_A1))
            {
                return true;
            }
        }
        return false;
    }
    public override void Scale(float speed)
    {
        // Facing is locked during Attack_A1 so the dash keeps its direction. Otherwise a speed of
        // 0 or below faces left.
        if (MovementState != CharacterStates.MovementStates.Attack_A1)
        {
            transform.localScale = new Vector3(speed > 0 ? 1 : -1, 1, 1);
        }
        
    }

    private void AttackMoveFixed()
    {
        if (MovementState == CharacterStates.MovementStates.Attack_A1)
        {
            if (transform.localScale.x > 0)
            {
                // During Attack_A1 the move is reissued every frame in the facing direction.
                RightMove();
            }
            else
            {
                LeftMove();
            }
        }

        if (MovementState == CharacterStates.MovementStates.Attack_A1d)
        {
            _moveSpeed = 0;
        }

        if(MovementState == CharacterStates.MovementStates.Walking && attackMoveSpeed != 0)
        {
            attackMoveSpeed = 0;
        }
    }

    //AI受伤
    public override void Hurt()
    {
        eventHurt?.Invoke();
        // The dash push is cleared before the speed is set, so SetMoveSpeed gives 0. This override
        // does not reduce health.
        attackMoveSpeed = 0;
        SetMoveSpeed(0);
        attackCount = 0;

    }

    private void Update()
    {
        // These fixes run after the base frame logic on every frame.
        base.Update();
        AttackMoveFixed();
    }
}
