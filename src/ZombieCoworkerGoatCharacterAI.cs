/*
 * Ranged-enemy brain for the goat. Instead of closing in like the pig AI, it keeps a horizontal
 * gap: it backs away inside 10 units, approaches beyond 15, and paces in between, attacking
 * anywhere within attackRange. The inherited Update calls the Move and Attack overrides here.
 * These fire through this class's own dictionary, which AddOtherEvent fills with only Idle,
 * LeftMove, RightMove and Attack. The inherited Idle and JumpTrigger still use the base
 * dictionary.
 */
using System.Collections.Generic;
using SolratroAdventure;
using UnityEngine;
using UnityEngine.Events;

public class ZombieCoworkerGoatCharacterAI : ZombieCoworkerPigCharacterAI, IGetCharacterTarget
{
    
    [SerializeField] protected bool _isNeedMove = true;
    [SerializeField] protected bool _isFaceToTarget = true;//是否朝向玩家
    [SerializeField] protected float attackRange = 10f;//可发作攻击距离
    /// <summary>
    /// Seconds left before DirectionChange flips moveDirection while the target is 10 to 15 units
    /// away.
    /// </summary>
    [SerializeField]private float moveDirectionChangeTime;
    /// <summary>
    /// In the 10 to 15 band, 1 means pace right and 0 means pace left.
    /// </summary>
    [SerializeField] private float moveDirection;
    /// <summary>
    /// Horizontal gap to the target, rewritten on every Move call.
    /// </summary>
    [SerializeField] private float distance;
    private Dictionary<DelegateEvent, UnityAction> actionDictionary = new Dictionary<DelegateEvent, UnityAction>();


    public override void GetTarget(GameObject gameObject)
    {
        base.GetTarget(gameObject);
        // The character must carry a component implementing ISetCharacterTarget; otherwise
        // GetComponent returns null and this line throws.
        character.GetComponent<ISetCharacterTarget>().SetCharacterTarget(gameObject);
    }
    protected override void Move()
    {
        distance = Mathf.Abs(_playerTarget.transform.position.x - transform.position.x);
        // The goat moves only when grounded and outside the hurt and attack states. Otherwise it
        // turns toward the target and idles.
        if (_isNeedMove&&!character.Hurting && !character.Attacking && character.MovementState != CharacterStates.MovementStates.Attack_A1d && character.Ground)
        {
            
            DirectionChange();
            // With dx as target x minus own x, the goat goes left in three cases: target to the
            // right within 10 (backing off), target to the left beyond 15 (closing in), or 10 <
            // |dx| <= 15 with moveDirection 0. For example, dx 5 or dx -20 gives LeftMove, while
            // dx 12 with moveDirection 1 falls through to RightMove.
            if (Mathf.Abs(_playerTarget.transform.position.x - transform.position.x) > 10f && Mathf.Abs(_playerTarget.transform.position.x - transform.position.x) <= 15f && moveDirection == 0 || ((_playerTarget.transform.position.x - transform.position.x > 0 && Mathf.Abs(_playerTarget.transform.position.x - transform.position.x) <= 10f) || (_playerTarget.transform.position.x - transform.position.x < 0 && Mathf.Abs(_playerTarget.transform.position.x - transform.position.x) >15f) ))
            {
               
                EventTrigger(DelegateEvent.LeftMove);
            }
            else if (Mathf.Abs(_playerTarget.transform.position.x - transform.position.x) > 10f && Mathf.Abs(_playerTarget.transform.position.x - transform.position.x) <= 15f && moveDirection == 1 ||((_playerTarget.transform.position.x - transform.position.x < 0 && Mathf.Abs(_playerTarget.transform.position.x - transform.position.x) <= 10f )|| (_playerTarget.transform.position.x - transform.position.x > 0 && Mathf.Abs(_playerTarget.transform.position.x - transform.position.x) >15f)))
            {
                
                // Mirror of the left rule: target to the left within 10, target to the right
                // beyond 15, or the band with moveDirection 1.
                EventTrigger(DelegateEvent.RightMove);
            }
        }
        else
        {
            if (_isFaceToTarget&&character.Life)
            {
                // The goat's Scale override ignores this argument and turns toward the target
                // instead.
                character.Scale(1);
            }
            EventTrigger(DelegateEvent.Idle);
        }
    }

    protected override void Attack()
    {
        if (!character.Hurting && _attackTimeCount <= 0 && !character.Attacking && character.Ground&&GoatAttackCondition())
        {
            _attackTimeCount = _attackCDTime;
            // Zeroing the timer makes the next pacing step in the 10 to 15 band flip direction at
            // once.
            moveDirectionChangeTime = 0f;
            EventTrigger(DelegateEvent.Attack);
        }
    }

    protected virtual bool GoatAttackCondition()
    {
        
        // Within attackRange (default 10), attacking is always allowed when _isFaceToTarget is
        // set. Otherwise the goat must already face the target, for example scale 1 with own x <=
        // target x.
        if (Mathf.Abs(transform.position.x - _playerTarget.transform.position.x) < attackRange)
        {
            //判断是否被玩家锁定方向
            if (_isFaceToTarget)
            {
                return true;
            }
            //判断是否在玩家背后
            else if(!_isFaceToTarget)
            {
                if (transform.localScale.x > 0 && transform.position.x <= _playerTarget.transform.position.x)
                {
                    
                    return true;
                }
                else if (transform.localScale.x < 0 && transform.position.x >= _playerTarget.transform.position.x)
                {
                   
                    return true;
                }
                return false;
            }

        }
        
        return false;
    }

    private void DirectionChange()
    {
        // Inside 10 units the direction points away from the target (1, meaning right, when the
        // target is to the left). The timer is held at 2 s, so on entering the band the goat keeps
        // moving that way for 2 s before it first flips.
        if (Mathf.Abs(_playerTarget.transform.position.x - transform.position.x) <= 10)
        {
            if (_playerTarget.transform.position.x - transform.position.x < 0)
            {
                moveDirection = 1;
            }
            else
            {
                moveDirection = 0;
            }
            moveDirectionChangeTime = 2f;
            return;
        }
        // At 15 units or more the timer is zeroed, which forces the flip just below.
        if (Mathf.Abs(_playerTarget.transform.position.x - transform.position.x) >= 15)
        {
            moveDirectionChangeTime = 0;
        }
        if (moveDirectionChangeTime <= 0)
        {
            moveDirectionChangeTime = 2f;
            if (moveDirection == 1)
            {
                moveDirection = 0;
            }
            else
            {
                moveDirection = 1;
            }
        }
        else
        {
            // The timer counts down in real seconds, so inside the band the direction flips every
            // 2 s.
            moveDirectionChangeTime -= 1f * Time.deltaTime;
        }
    }
    protected override void AddOtherEvent()
    {
        AddEventListener(DelegateEvent.Idle, character.idle);
        AddEventListener(DelegateEvent.LeftMove, character.leftMove);
        AddEventListener(DelegateEvent.RightMove, character.rightMove);
        AddEventListener(DelegateEvent.Attack, character.mainAttack);
    }
    
    
    private void AddEventListener(DelegateEvent type, UnityAction action)
    {
        // Registering the same action twice makes it run twice per trigger.
        if (actionDictionary.ContainsKey(type)) actionDictionary[type] += action;
        else actionDictionary.Add(type, action);
    }
    private void RemoveEventListener(DelegateEvent type, UnityAction action)
    {
        if (actionDictionary.ContainsKey(type)) actionDictionary[type] -= action;
    }
    private void EventTrigger(DelegateEvent type)
    {
        // Unregistered events are ignored, and ?. covers a delegate that was removed down to null.
        if (!actionDictionary.ContainsKey(type)) { return; }
        actionDictionary[type]?.Invoke();
    }
    
    public GameObject GetCharacterTarget()
    {
        // Read by the goat's mug-throwing attack to aim its projectile.
        return _playerTarget;
    }
}
