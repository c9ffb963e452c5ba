/*
 * Wraps a single Transform field named for a position.
 */
using System.Security;
using UnityEngine;
using UnityEngine.Events;

namespace SolratroAdventure
{
    /// <summary>
    /// 受伤的时候要关闭
    /// </summary>
    public struct CharacterHurtVaule
    {
        public Transform transformPosition;
    }
}
