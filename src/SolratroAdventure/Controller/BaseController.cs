/*
 * Base for input controllers. It holds the capability flags that subclasses test, the
 * controller-enable flag exposed through ControllerEnable, and virtual hooks that subclasses such
 * as CharacterController override. The base hooks perform no action, so calling one on a plain
 * BaseController has no effect.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace SolratroAdventure.Controller
{
    /// <summary>
    /// 獲取指令的Controller
    /// </summary>
    public class BaseController : MonoBehaviour
    {
        /// <summary>
        /// CharacterController overrides Move, Jump and Crouch and keeps this same isCan gate
        /// around its input checks.
        /// </summary>
        public virtual void Move()
        {
            if (isCanMove)
            {
            }
        }

        public virtual void Run()
        {
            if (isCanRun)
            {
            }
        }

        public virtual void Jump()
        {
            if (isCanJump)
            {
            }
        }

        public virtual void Crouch()
        {
            if (isCanCrouch)
            {
            }
        }

        public virtual void Float()
        {
        }

        public virtual void CancelFloat()
        {
        }

        /// <summary>
        /// CharacterController's override sets isGetItem, which its GetItem reads on the next
        /// frame.
        /// </summary>
        public virtual void GetItemCheck()
        {
        }

        /// <summary>
        /// Overridden to send Idle without reading input.
        /// </summary>
        public virtual void PublicIdle()
        {
        }

        public virtual void Enter()
        {
        }

        #region 参数

        /// <summary>
        /// Controller的指令状态
        /// </summary>
        [SerializeField] protected bool _isControllerEnable = true;

        /// <summary>
        /// 是否可以移动
        /// </summary>
        public bool isCanMove;

        /// <summary>
        /// 是否可以奔跑
        /// </summary>
        public bool isCanRun;

        /// <summary>
        /// 是否可以跳跃
        /// </summary>
        public bool isCanJump;

        /// <summary>
        /// 是否可以蹲伏
        /// </summary>
        public bool isCanCrouch;

        /// <summary>
        /// 是检测到物品可以拿取
        /// </summary>
        public bool isGetItem;

        /// <summary>
        /// Controller的指令状态
        /// </summary>
        public bool ControllerEnable
        {
            // Reads and writes the same backing field that CharacterController checks in every
            // Update, so setting it false stops its gated input checks from the next Update on.
            get { return _isControllerEnable; }
            set { _isControllerEnable = value; }
        }

        #endregion
    }
}
