/*
 * Groups the state enumerations a character uses: detailed movement and action states, overall
 * conditions such as frozen, paused or dead, what the character holds including the umbrella
 * phases, and a dash mode with a single member. CharacterStates has no members besides these
 * nested enums, so they are reached as CharacterStates.MovementStates and so on.
 */
using UnityEngine.Rendering;

namespace SolratroAdventure
{
    public class CharacterStates
    {
        /// <summary>
        /// 行动
        /// </summary> 
        public enum MovementStates
        {
            /// <summary>
            /// Values are explicit and contiguous from 0 to 85, so each name keeps its number even
            /// if members are reordered; literals such as 08 and 09 are plain decimal, because C#
            /// has no octal literals.
            /// </summary>
            Null = 00,
            Idle = 01,
            Idle_Hurt = 02,
            Walking = 03,
            DWalking = 04,
            Falling = 05,
            Running = 06,
            Running_Hurt = 07,
            Running_To_Hurt = 08,
            Crouching = 09,
            CrouchMove = 10,
            ClimbPre= 11,
            Climbing= 12,
            ClimbingDrop= 13,
            Dashing = 14,
            LookingUp = 15,
            WallClinging = 16,
            Jetpacking = 17,
            Diving = 18,
            Gripping = 19,
            Dangling = 20,
            Jumping = 21,
            Pushing = 22,
            DoubleJumping = 23,
            WallJumping = 24,
            LadderClimbing = 25,
            SwimmingIdle = 26,
            Gliding = 27,
            Flying = 28,
            FollowingPath = 29,
            LedgeHanging = 30,
            LedgeClimbing = 31,
            Rolling = 32,
            Hurt = 33,
            Hurt_Back = 34,
            Hurt_Duck = 35,
            Hurt_Duck_Back = 36,
            Hurt_Hurt = 37,
            Hurted = 38,
            Defeat = 39,
            Defeat_P2 = 40,
            Eat_A1 = 41,
            Eat_A2 = 42,
            Eat_B1 = 43,
            StandGetItem = 44,
            CrouchGetItem = 45,


            /// <summary>
            /// CoffeeTime at 46 closes the general states; the attack block begins right after it
            /// at 47.
            /// </summary>
            CoffeeTime = 46,

            #region Attack

            /// <summary>
            /// Attack states take 47 through 75 across the A, B, C, D, P and UpA groups; within a
            /// group the numbers follow declaration order, not the name suffixes.
            /// </summary>
            Attack_A1p = 47,
            Attack_A1p_1X = 48,
            Attack_A1 = 49,
            Attack_A1d = 50,
            Attack_A2 = 51,
            Attack_A2d = 52,
            Attack_A3p = 53,
            Attack_A3 = 54,
            Attack_A3d = 55,
            Attack_A4 = 56,

            Attack_B1 = 57,
            Attack_B1p = 58,
            Attack_B2 = 59,
            Attack_B2d = 60,

            Attack_C1 = 61,
            Attack_C1p = 62,
            Attack_C1d = 63,
            Attack_C1dd = 64,
            Attack_C1ddd = 65,

            Attack_D1p = 66,
            Attack_D1 = 67,
            Attack_D1l = 68,
            Attack_D2 = 69,
            Attack_D2d = 70,

            Attack_P1 = 71,
            Attack_P1d = 72,
            Attack_P1_D_d = 73,
            Attack_P1_D = 74,


            Attack_UpA1 = 75,


            #endregion

            #region Defense

            /// <summary>
            /// The defense, skid, interaction and weed groups take the next numbers, 76 through 83,
            /// and the two Covert states end the enum at 84 and 85.
            /// </summary>
            Defense_C1 = 76,

            #endregion


            #region DodgeFaild

            SkidBack = 77,
            SkidFront = 78,
            SkidBack_Hurt = 79,
            SkidFront_Hurt = 80,

            #endregion

            #region Interaction

            Strike = 81,
            Strike_Hurt = 82,

            #endregion

            #region PullWeed

            NoAttack = 83,

            #endregion

            Covert_Low = 84,
            Covert_High = 85,
        }
        
        /// <summary>
        /// 角色的状态
        /// </summary>
        public enum CharacterConditions
        {
            /// <summary>
            /// No explicit numbers are given, so Normal is 0 and is the default for any field of
            /// this type.
            /// </summary>
            Normal,
            ControlledMovement,
            Frozen,
            Paused,
            Dead,
            Stunned,
        }

        /// <summary>
        /// 角色状态下是否
        /// </summary>
        public enum CharacterItemConditions
        {
            /// <summary>
            /// 默認
            /// </summary>
            Normal,

            /// <summary>
            /// 拿武器
            /// </summary>
            TakeWeapon,

            /// <summary>
            /// 打开雨伞
            /// </summary>
            OpeningUnbrella,

            /// <summary>
            /// 已打开雨伞
            /// </summary>
            OpenedUnbrella,

            /// <summary>
            /// 关闭雨伞
            /// </summary>
            CloseUnbrella
        }

        /// <summary>
        /// DashMode 是否为地面跑步
        /// </summary>
        public enum DashMode
        {
            /// <summary>
            /// The only member, and 0, so it is also the default value.
            /// </summary>
            Normal,
        }
    }
}
