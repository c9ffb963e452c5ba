/*
 * Melee chase brain for the pig. While alert, Update moves toward the player until within 1.5
 * units, idles there during the cooldown, attacks once the cooldown runs out, and fires a jump
 * when jumpTrigger is set. Commands go out as DelegateEvent values through a private dictionary
 * that AddEvent fills with the character's callbacks. GetTarget starts alert mode and LostTarget
 * ends it.
 */
using System.Collections.Generic;
using SolratroAdventure;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Unity adds a ZombieCoworkerPig when this component is added, so GetCharacter finds one.
/// </summary>
[RequireComponent(typeof(ZombieCoworkerPig))]
public class ZombieCoworkerPigCharacterAI : BaseEnemyCharacterAI, IFindTarget
{

    [SerializeField] protected ZombieCoworkerPig character;
    private Dictionary<DelegateEvent, UnityAction> actionDictionary = new Dictionary<DelegateEvent, UnityAction>();
    /// <summary>
    /// Public flag for one jump request; JumpTrigger consumes it on the next alert frame.
    /// </summary>
    public bool jumpTrigger = false;

    protected override void GetCharacter()
    {
        character = GetComponent<ZombieCoworkerPig>();
    }
    void Update()
    {
        if (_isAlert)
        {
            HurtRecoverCheck();
            Move();
            Idle();
            Attack();
            // The cooldown counts down only while the character is not attacking. With
            // _attackCDTime 2, the wait lasts 2 s after the attack ends, not after it starts.
            if (_attackTimeCount > 0 && !character.Attacking && _isAlert)
            {
                AttackTimeCount();
            }

            if (jumpTrigger)
            {
                JumpTrigger();
            }
        }
    }

    public virtual void JumpTrigger()
    {
        EventTrigger(DelegateEvent.Jump);
        jumpTrigger = false;
        character.Attacking = false;
    }

    protected virtual void Idle()
    {
        if(character.MoveSpeed == 0 && !character.Hurting && character.Ground)
        {
            EventTrigger(DelegateEvent.Idle);
        }
    }

    protected override void Move()
    {
        if (!character.Hurting&&!character.Attacking)
        {
            // 1.5 units is the melee range, shared with Attack. Beyond it the pig walks toward the
            // player's side.
            if(Mathf.Abs(_playerTarget.transform.position.x - transform.position.x) > 1.5f)
            {
                if(_playerTarget.transform.position.x - transform.position.x < 0)
                {
                    EventTrigger(DelegateEvent.LeftMove);
                }
                else if (_playerTarget.transform.position.x - transform.position.x > 0)
                {
                    EventTrigger(DelegateEvent.RightMove);
                }
            }
            else if(Mathf.Abs(_playerTarget.transform.position.x - transform.position.x) <= 1.5f&& _attackTimeCount>0&&!character.Attacking && character.Ground)
            {
                // Inside the range the pig stands still only while the cooldown runs; once the
                // cooldown is done, Attack fires instead.
                EventTrigger(DelegateEvent.Idle);
            }
        }
    }

    protected virtual void Attack()
    {
        if (Mathf.Abs(_playerTarget.transform.position.x - transform.position.x) <= 1.5f && !character.Hurting && _attackTimeCount <= 0 && !character.Attacking && character.Ground)
        {
            _attackTimeCount = _attackCDTime;
            
            
            EventTrigger(DelegateEvent.Attack);
        }
    }

    protected virtual void AttackTimeCount()
    {
        _attackTimeCount -= Time.deltaTime;
    }
    protected virtual void HurtRecoverCheck()
    {
        if (!character.Hurting&&!_isAlert && character.Ground)
        {
            EventTrigger(DelegateEvent.Idle);
        }
    }
    

    

    
    public virtual void GetTarget(GameObject gameObject)
    {
        _playerTarget = gameObject;
        // With _isTriggerAlertOnly set, the target is stored but Update does nothing until alert
        // is enabled some other way.
        if (!_isTriggerAlertOnly) { _isAlert = true; }
    }

    protected override void AddEvent()
    {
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
        // Hook for subclasses to add their own mappings after the common ones.
        AddOtherEvent();
    }

    protected virtual void AddOtherEvent()
    {

    }
    private void AddEventListener(DelegateEvent type, UnityAction action)
    {
        // Repeated registration stacks, so a callback added twice runs twice.
        if (actionDictionary.ContainsKey(type)) actionDictionary[type] += action;
        else actionDictionary.Add(type, action);
    }
    private void RemoveEventListener(DelegateEvent type, UnityAction action)
    {
        if (actionDictionary.ContainsKey(type)) actionDictionary[type] -= action;
    }
    private void EventTrigger(DelegateEvent type)
    {
        if (!actionDictionary.ContainsKey(type)) { return; }
        // Missing keys are ignored, and ?. covers a delegate emptied by RemoveEventListener.
        actionDictionary[type]?.Invoke();
    }

    public void LostTarget(GameObject gameObject)
    {
        // Clearing alert and target together keeps Update, which reads _playerTarget, from running
        // without a target.
        _isAlert = false;
        _playerTarget = null;
        EventTrigger(DelegateEvent.Idle);
    }

    public bool GetAlertMode()
    {
        // Returns _isForeverAlert, not the current _isAlert state.
        return _isForeverAlert;
    }
}
