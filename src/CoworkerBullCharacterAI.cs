/*
 * Controls a CoworkerBull through a dictionary of delegate events filled in AddEvent from the
 * character's action callbacks. A find-target trigger calls GetTarget, which sets the alert flag
 * and passes the target to the bull. While alert, each frame turns the bull toward the target,
 * triggers Idle when it is at rest, and triggers Attack once the cooldown has run out. LostTarget
 * clears the target and forces Idle.
 */
using SolratroAdventure;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(CoworkerBull))]
public class CoworkerBullCharacterAI : BaseEnemyCharacterAI, IFindTarget
{
    //字典
    private Dictionary<DelegateEvent, UnityAction> actionDictionary = new Dictionary<DelegateEvent, UnityAction>();


    [SerializeField]
    protected new CoworkerBull character;

    [SerializeField]
    protected float attackCDTime = 2;
    [SerializeField] protected float attackTimeCount;

    protected override void GetCharacter()
    {
        // Fills the field that hides the base one, so this class reaches CoworkerBull members
        // without casting.
        character = GetComponent<CoworkerBull>();
    }

    protected virtual void Idle()
    {
        // Idle fires only for a bull that is stopped, grounded, unhurt and not striking, so it
        // cannot cut into a charge or a strike.
        if(character.MoveSpeed == 0 && !character.Hurting && character.Ground && character.MovementState != CharacterStates.MovementStates.Strike && character.MovementState != CharacterStates.MovementStates.Strike_Hurt)
        {
            EventTrigger(DelegateEvent.Idle);
        }
    }


    protected override void Move()
    {
        // Turning is held back while attacking, so the dash direction and facing set at the start
        // of an attack stay fixed.
        if (!character.Hurting && !character.Attacking)
        {
           int _targetDirection = _playerTarget.transform.position.x > transform.position.x ? 1 : -1;
            character.Scale(_targetDirection);
        }
    }

    private void EventTrigger(DelegateEvent type)
    {
        // A type with no registered action does nothing, and a delegate that has become null is
        // skipped by ?. .
        if (actionDictionary.ContainsKey(type))
        {
            actionDictionary[type]?.Invoke();
        }
    }

    protected override void AddEvent()
    {
        print("添加牛事件");
        AddEventListener(DelegateEvent.Idle, character.idle);
        AddEventListener(DelegateEvent.LeftMove, character.leftMove);
        AddEventListener(DelegateEvent.RightMove, character.rightMove);
        AddEventListener(DelegateEvent.Jump, character.jump);
        AddEventListener(DelegateEvent.CancelJump, character.cancelJump);
        AddEventListener(DelegateEvent.Crouch, character.crouch);
        AddEventListener(DelegateEvent.CancelCrouch, character.cancelCrouch);
        AddEventListener(DelegateEvent.Attack, character.mainAttack);
        AddEventListener(DelegateEvent.AttackPress, character.mainAttackPress);
        AddEventListener(DelegateEvent.AttackReleased, character.mainAttackReleased);
        AddEventListener(DelegateEvent.Float, character._float);
        AddEventListener(DelegateEvent.CancelFloat, character.cancelFloat);
        AddEventListener(DelegateEvent.Sprint, character.sprint);
        AddEventListener(DelegateEvent.CancelSprint, character.cancelSprint);
        AddEventListener(DelegateEvent.SubAttack, character.subAttack);
        AddEventListener(DelegateEvent.SubAttackReleased, character.subAttackReleased);

    }

    private void AddEventListener(DelegateEvent type, UnityAction action)
    {
        // A repeated type combines delegates instead of replacing them, so one trigger runs all of
        // them.
        if (actionDictionary.ContainsKey(type))
        {
            actionDictionary[type] += action;
        }
        else
        {
            actionDictionary.Add(type, action);
        }
    }

    private void Update()
    {
         
        // Move, then Idle, then Attack, so the bull already faces the target in the frame the
        // attack starts.
        if(_isAlert)
        {
            Move();
            Idle();
            Attack();

            // The cooldown only runs while the bull is not attacking, so it counts from the end of
            // a dash or strike and not from its start.
            if(_attackCDTime > 0 && character.Attacking == false)
            {
                AttackTimeCount();
            }
        }   
    }

    protected virtual void AttackTimeCount()
    {
        _attackTimeCount -= Time.deltaTime;
    }

    public void GetTarget(GameObject gameObject)
    {
        _playerTarget = gameObject;
        _isAlert = true;
        // Passes the target through ISetCharacterTarget so the bull's dash and strike can measure
        // distance and direction to it.
        character.GetComponent<ISetCharacterTarget>().SetCharacterTarget(_playerTarget);
    }

    protected virtual void Attack()
    {
        // Example: with a cooldown of 2, after a dash ends, about 2 seconds of ticks must pass
        // before the next attack is triggered.
        if (!character.Hurting && _attackTimeCount <= 0 && !character.Attacking && character.Ground)
        {
            _attackTimeCount = _attackCDTime;
            // A target at exactly the same x counts as left (-1).
            int _targetDirection = _playerTarget.transform.position.x > transform.position.x ? 1 : -1;
            character.Scale(_targetDirection);
            EventTrigger(DelegateEvent.Attack);
        }
    }

    public void LostTarget(GameObject gameObject)
    {
        _playerTarget = null;
        _isAlert = false;

        //强制执行Idle
        EventTrigger(DelegateEvent.Idle);
    }

    public bool GetAlertMode()
    {
        // FindTargetTriggerScript only loses the target when this returns false.
        return _isForeverAlert;
    }


}
