/*
 * Steers a CleanerOwl character through a dictionary of delegate events mapped to its action
 * callbacks. While it has health and is alert, each frame it walks the way its x scale faces. It
 * fires the attack event once a RayTargetingInspection reports that the player has stayed in range
 * long enough, unless the owl is throwing or hurt.
 */
using SolratroAdventure;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Febucci.UI;
using Febucci.UI.Core;
using Febucci.UI.Core.Parsing;

public class CleanerOwlCharacterAI : BaseEnemyCharacterAI
{

    [SerializeField] private Transform[] playerTargets;


    [SerializeField] private RayTargetingInspection rayTargetingInspection;
    /// <summary>
    /// Calls GetComponent on every access, so each use in Update and AddEvent looks the component
    /// up again.
    /// </summary>
    [SerializeField]
    protected new CleanerOwl character { get { return GetComponent<CleanerOwl>(); } }

    #region 事件功能

    //声明
    private Dictionary<DelegateEvent, UnityAction> actionDictionary = new Dictionary<DelegateEvent, UnityAction>();

    #endregion



    private void Update()
    {
        // Moves before attacking in the same frame, and does nothing once health reaches zero or
        // the owl is not alert.
        if (character.HealthPoint > 0 && _isAlert == true)
        {
            Move();
            Attack();
        }
    }
    protected override void AddEvent()
    {
        AddEventListener(DelegateEvent.Idle, character.idle);
        AddEventListener(DelegateEvent.LeftMove, character.leftMove);
        AddEventListener(DelegateEvent.RightMove, character.rightMove);
        AddEventListener(DelegateEvent.Attack, character.mainAttack);
        AddEventListener(DelegateEvent.AttackPress, character.mainAttackPress);
        AddEventListener(DelegateEvent.AttackReleased, character.mainAttackReleased);
        AddEventListener(DelegateEvent.Float, character._float);
        AddEventListener(DelegateEvent.CancelFloat, character.cancelFloat);
    }

    protected void Attack()
    {
        if(rayTargetingInspection.Trigger && character.throw_ == false && character.Hurting == false)
        {
            EventTrigger(DelegateEvent.Attack);
        }
    }

    /// <summary>
    /// 跟踪玩家(验证失效)
    /// </summary>
    protected override void Move()
    {
        if (!character.Hurting && character.Life)
        {
            // Compares for exactly -1, so any other x scale, including other negative values,
            // makes the owl move right.
            if (transform.localScale.x == -1)
            {
                EventTrigger(DelegateEvent.LeftMove);
            }
            else
            {
                EventTrigger(DelegateEvent.RightMove);
            }
        }
    }
    /// <summary>
    /// Registering a type that AddEvent already filled combines the delegates, so the callback
    /// would run once for each registration.
    /// </summary>
    protected virtual void AddOtherEvent()
    {
        AddEventListener(DelegateEvent.LeftMove, character.leftMove);
        AddEventListener(DelegateEvent.RightMove, character.rightMove);
        AddEventListener(DelegateEvent.Attack, character.mainAttack);
    }

    /// <summary>
    /// 添加事件监听
    /// </summary>
    /// <param name="type"></param>
    /// <param name="action"></param>
    private void AddEventListener(DelegateEvent type, UnityAction action)
    {
        // A repeated type is combined with += instead of replaced, so one trigger invokes every
        // action added under that type in the order they were added.
        if (actionDictionary.ContainsKey(type))
        {
            actionDictionary[type] += action;
        }
        else
        {
            actionDictionary.Add(type, action);
        }
    }

    /// <summary>
    /// 移除事件监听
    /// </summary>
    /// <param name="type"></param>
    /// <param name="action"></param>
    private void RemoveEventListener(DelegateEvent type, UnityAction action)
    {
        if (actionDictionary.ContainsKey(type))
        {
            // Removing the last action leaves the key in place with a null delegate, which
            // EventTrigger's ?. then skips.
            actionDictionary[type] -= action;
        }
    }

    /// <summary>
    /// 事件触发
    /// </summary>
    /// <param name="type"></param>
    private void EventTrigger(DelegateEvent type)
    {
        // A type that was never registered is ignored instead of throwing.
        if (actionDictionary.ContainsKey(type))
        {
            actionDictionary[type]?.Invoke();
        }
    }
}
