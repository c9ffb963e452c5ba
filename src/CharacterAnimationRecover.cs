/*
 * Each public method resets one piece of state on the referenced Character. They clear the hurt
 * flag, clear the item-pickup flag, set the movement state back to Idle, or re-enable its
 * controller component. The last method runs the Idle and controller resets together.
 */
using UnityEngine;
using SolratroAdventure;
using static SolratroAdventure.CharacterStates;

/// <summary>
/// 这个脚本会恢复角色的通用动画切换模块，这些模式有一定的影响条件，其中有的条件会导致动画切换方式作用Idle动画出现不明因素的错乱
/// </summary>
public class CharacterAnimationRecover : MonoBehaviour
{
    [SerializeField]
    private Character character;

    public void RecoverHurt()
    {
        character.Hurting = false;
    }

    public void RecoverGetItem()
    {
        character.GetItemState = false;
    }

    public void RecoverIdle()
    {
        character.MovementState = MovementStates.Idle;
    }

    public void RecoverPlayerController()
    {
        // The controller component is looked up on the character's object on every call instead of
        // being cached.
        character.transform.GetComponent<SolratroAdventure.CharacterController>().ControllerEnable = true;
    }
    /// <summary>
    /// 将角色的默认触发代码重置为Idle和PlayerController状态，这个方法需要被整合调用，防止动画因为动画符合的数量差异出现原来动画切换方式不能触发的问题
    /// </summary>
    public void RecoverIdleAndPlayerController()
    {
        RecoverIdle();
        RecoverPlayerController();
    }
}
