/*
 * A pig-type enemy that keeps facing its player target rather than its walking direction, so it
 * can walk backwards, and that moves only while isNeedMove is set. The goat AI supplies the target
 * through SetCharacterTarget when it finds a player. Scale reads that target each time it runs, so
 * the target must be set before Scale is called.
 */
using SolratroAdventure;
using UnityEngine;

public class ZombieCoworkerGoat : ZombieCoworkerPig, ISetCharacterTarget
{
    [SerializeField] protected bool isNeedMove = true;//是否需要移动
    [SerializeField] protected GameObject _playerTarget;//玩家对象

    /// <summary>
    /// The speed argument is ignored. The goat faces left when the target is to its left and right
    /// when the target is to its right, and it keeps its current scale when both x values are
    /// equal.
    /// </summary>
    public override void Scale(float speed)
    {
        if (_playerTarget.transform.position.x - transform.position.x < 0)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else if (_playerTarget.transform.position.x - transform.position.x > 0)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
    }


    protected override void MovementStates_SetWalking()
    {
        // A negative product means the goat is moving against its facing, so the backward walk
        // state DWalking is chosen. For example, scale 1 with speed -3 gives -3.
        if (transform.localScale.x * _moveSpeed < 0)
        {
            MovementState = CharacterStates.MovementStates.DWalking;
        }
        else
        {
            MovementState = CharacterStates.MovementStates.Walking;
        }
    }


    /// <summary>
    /// 如果可以跳跃就执行跳跃
    /// </summary>
    public override void Jump()
    {
        eventJump?.Invoke();//执行跳跃开始后的事件
        if (JumpCondition())
        {
            SolratroToolsAsync.Instance.SolratroWait(0.05f, () => { _isBanGroundCheck = false; });
            _TisJumping = true;
            // The horizontal push follows the facing, so jumpRange 4 with scale -1 gives -4.
            // VelocityX keeps adding this push until GroundTrigger zeroes it on landing.
            _jumpRangeGo = jumpRange * transform.localScale.x;
            rigidbody2D.velocity = new Vector2(_jumpRangeGo, jumpForce);
            Ground = false;
            MovementState = CharacterStates.MovementStates.Jumping;
        }
    }
    public void SetCharacterTarget(GameObject target)
    {
        _playerTarget = target;
    }
    
    protected override bool MoveCondition()
    {   
        // This is the pig's rule plus the isNeedMove switch. When attacks ban movement, the goat
        // may move only in the air, and unless crouch-moving is allowed, not while Crouching or in
        // Attack_A1d.
        if (!isClimb&& isNeedMove)
        {
            if (!_isAttackBanMove || (_isAttackBanMove&& !_isGround && (isCanCrouchMove || (!isCanCrouchMove&&MovementState!=CharacterStates.MovementStates.Crouching&& MovementState != CharacterStates.MovementStates.Attack_A1d))))
            {
                return true;
            }
        }
        return false;
    }
}
