/*
 * Extends the bull with a close-range strike. When the target is within 4 units horizontally,
 * AttackMode lights the eye instead of charging, and the end of the eye-light animation calls
 * SetStrikeState. SetStrikeState tweens a hidden child's local x from 30 to 0 over half a second.
 * Each frame, StrikeStateCheck copies that x into _strikeForce and drives horizontal velocity with
 * it until it falls to 0.05 or less, ending in Idle. Farther targets get the inherited dash unless
 * the eye light is still showing.
 */
using SolratroAdventure;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class CoworkerBullY : CoworkerBull
{
    [SerializeField] GameObject _eyeLight;
    [SerializeField] float _strikeForce;
    [SerializeField] GameObject _powerfulRammingSound;

    /// <summary>
    /// Child object whose tweened local x serves as the strike's decaying speed curve.
    /// </summary>
    private GameObject _strikeReference;//冲撞位移参照物
    private void Start()
    {
        OnStartFun();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateFunc();

    }
    protected override void UpdateFunc()
    {
        base.UpdateFunc();
        if (MovementState == CharacterStates.MovementStates.Strike || MovementState == CharacterStates.MovementStates.Strike_Hurt)
        {
            StrikeStateCheck();
        }
    }

    protected override void OnStartFun()
    {

        // Created before the step sound's parent is detached, and repeats that detach because the
        // base OnStartFun is not called.
        _strikeReference = new GameObject();
        _strikeReference.transform.parent = transform;
        bullStep.transform.parent.transform.parent = null;

    }

    protected override void AttackMode()
    {
        // Example: a target 3 units away gives a strike, one 5 units away gives the dash; with the
        // eye already lit, a far target gets neither.
        if (Mathf.Abs(_playerTarget.transform.position.x - transform.position.x) <= 4)
        {
            Strike();
        }
        else if (!_eyeLight.activeSelf)
        {
            MovementState = HealthPoint * 1.0f / MaxHealthPoint > 0.5f ? CharacterStates.MovementStates.Covert_Low : CharacterStates.MovementStates.Covert_High;
            //设置抓取区域
            catchArea.SetActive(true); //播放俯冲音效 


            soundBarrierAnimatorCtroller.PlayPre();
        }
    }

    protected virtual void Strike()
    {
        // The strike itself waits for the eye-light animation to finish and call SetStrikeState.
        _eyeLight.SetActive(true);
        attackCollider2Ds[0].gameObject.SetActive(true);
    }
    /// <summary>
    /// 开始冲撞
    /// </summary>
    public virtual void SetStrikeState()
    {
        MovementState = HealthPoint * 1.0f / MaxHealthPoint > 0.5f ? CharacterStates.MovementStates.Strike : CharacterStates.MovementStates.Strike_Hurt;

        //开启攻击区域
        attackCollider2Ds[0].gameObject.SetActive(true);

        _strikeForce = 30;

        // OutCirc drops the value quickly at first, so the bull lunges hard and then slows over
        // the half second.
        _strikeReference.transform.localPosition = new Vector3(30, 0, 0);

        _strikeReference.transform.DOLocalMoveX(0, 0.5f).SetEase(Ease.OutCirc);

        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(_powerfulRammingSound);
    }

    protected virtual void StrikeStateCheck()
    {
        print("冲撞判定");
        // Velocity uses the value from the previous frame before it is refreshed below. On the
        // first frame that is 30, so a bull with x scale -1 moves at -30.
        rigidbody2D.velocity = new Vector2(_strikeForce * transform.localScale.x, rigidbody2D.velocity.y);

        // Once the tween brings the force to 0.05 or below, the strike ends in Idle or Idle_Hurt
        // and the attack flag is cleared.
        if (_strikeForce <= 0.05f)
        {
            MovementState = HealthPoint * 1.0f / MaxHealthPoint > 0.5f ? CharacterStates.MovementStates.Idle : CharacterStates.MovementStates.Idle_Hurt;
            _isAttack = false;
        }

        _strikeForce = _strikeReference.transform.localPosition.x;
    }

    protected override void AttackChanged(bool _value)
    {
        // Forwards only from a running state. Attack's call after AttackMode happens in Covert or
        // Strike and has no effect, so the colliders change only at the skid.
        if(MovementState == CharacterStates.MovementStates.Running || MovementState == CharacterStates.MovementStates.Running_Hurt)
        {
            base.AttackChanged(_value);
        }
        
    }

    public override void Hurt(int damagePoint, CharacterHurtVaule characterHurtVaule)
    {
        base.Hurt(damagePoint, characterHurtVaule);

        // Hiding the eye light stops its animation, so a strike that was winding up never reaches
        // SetStrikeState.
        _eyeLight.SetActive(false);
    }

}
