/*
 * Names every action a controller can signal; CharacterController uses these as keys into its
 * action dictionary. Values are explicit from 0 to 20, with each action next to its cancel or
 * press and release partners. Three parameterless delegate types, for idle and for left and right
 * movement, are also declared.
 */
namespace SolratroAdventure
{
    /// <summary>
    /// 类型 行动的类型
    /// </summary>
    internal enum DelegateEvent
    {
        Idle = 0,

        LeftMove = 1,
        RightMove = 2,

        Jump = 3,
        CancelJump = 4,

        Crouch = 5,
        CancelCrouch = 6,

        Attack = 7,
        AttackPress = 8,
        AttackReleased = 9,

        SubAttack = 10,
        SubAttackPress = 11,
        SubAttackReleased = 12,

        Float = 13,
        CancelFloat = 14,

        Sprint = 15,
        CancelSprint = 16,
        
        GetItem = 17,
        DropWeapon = 18,
        CancelDropWeapon = 19,
        Enter  = 20,
    }

    #region AllDelegateType

    /// <summary>
    /// 停止
    /// </summary>
    internal delegate void Idle();
    
    /// <summary>
    /// 左移动
    /// </summary>
    internal delegate void LeftMove();
    
    /// <summary>
    /// 右移通动
    /// </summary>
    internal delegate void RightMove();
    #endregion
}
