/*
 * Sets the horizontal velocity of the attached Rigidbody2D from a speed, facing by the sign of the
 * local x scale, while BaseAbility is an empty MonoBehaviour base for such abilities.
 */
#region

using UnityEngine;

#endregion

namespace SolratroAdventure.Ability
{
    /// <summary>
    /// Ability 的基类
    /// </summary>
    public class BaseAbility : MonoBehaviour
    {
    }

    /// <summary>
    /// 移动的动作
    /// </summary>
    [RequireComponent(typeof(Rigidbody2D))]
    public class Movement : BaseAbility
    {
        private float _speed;
        private Rigidbody2D rigidbody2D;

        private void Awake()
        {
            // Cached once in Awake, so Move must not run before Awake has.
            rigidbody2D = GetComponent<Rigidbody2D>();
        }

        /// <summary>
        /// 移动
        /// </summary>
        /// <param name="speed"></param>
        public void Move(float speed)
        {
            // Example: speed 3 with localScale.x of -1 gives an x velocity of -3, while the
            // current y velocity is kept as it is.
            rigidbody2D.velocity = new Vector2(speed * transform.localScale.x, rigidbody2D.velocity.y);
        }
    }
}
