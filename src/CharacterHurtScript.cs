/*
 * Handles 2D trigger hits for a Character. A collider counts only if it has a HitScript that is
 * not limited to ammo, passes the optional hurt cooldown and passes ResistCheck; a failed
 * ResistCheck goes to FailHit instead. An accepted hit whose AttackTarget matches, or is All,
 * plays its effects, may apply a tread bounce and damage, and always ends in AddHitEvent. Start
 * must run first, because it points _container at the Character's transform.
 */
using SolratroAdventure;
using UnityEngine;

public class CharacterHurtScript : BaseHurtScript
{
    [SerializeField]
    private Character targetCharater;   // 角色
    public AttackTarget attackTarget;   // 攻擊目標列舉

    /// <summary>
    /// Overwritten on each damaging hit. If the damage mode is neither Simple nor Precision, it
    /// keeps its last value.
    /// </summary>
    [SerializeField]
    private int hurtPoint;  // 傷害數值

    [SerializeField]
    private bool isHaveHurtCD;  // 是否有傷害受擊延遲時間
    /// <summary>
    /// Cleared by SetHurtCDTime and restored by HurtCDTimeReady. It is read only when isHaveHurtCD
    /// is set.
    /// </summary>
    private bool _isCanHurt = true;  // 目前是否可以受到傷害
    

    [SerializeField]
    public bool resistJumpTread; // 是否抵擋踩踏攻擊

    [SerializeField]
    public bool resistFrontAttack = false; // 是否抵擋正面攻擊

    [SerializeField]
    private bool debugMode; // 除錯模式


    public Character TargetCharater => targetCharater;

    private void Start()
    {
        targetCharater = targetCharater.GetComponent<Character>();
        SetContainer();
    }
    protected override void SetContainer()
    {
        _container = targetCharater.transform;
    }

    //除錯模式功能
    private void DebugModeFunction(Collider2D collision)    // 用來除錯傷害來源的
	{
        if(debugMode)
        {
            print("伤害承受来源为：" + collision.gameObject.name);
        }
	}


    private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.GetComponent<HitScript>() != null && !collision.GetComponent<HitScript>().OnlyHitAmmo)
		{
			if (HurtCDTimeCheck())
			{
                //傷害者是否該受到傷害並執行相關點數計算(主體)
                if (ResistCheck(collision))
                {
                    // A hit that passes the checks but is aimed at another target does nothing: no
                    // damage and no fail effects.
                    if (collision.GetComponent<HitScript>().AttackTarget == attackTarget || collision.GetComponent<HitScript>().AttackTarget == AttackTarget.All) // AmmoTupe(攻擊目標種類)==都可以，執行
                    {
                        	Debug.Log(collision.name);
                    		SetHurtCDTime();
                    		collision.GetComponent<HitScript>().HitEffect(this.gameObject);
                    		collision.GetComponent<HitScript>().HitSound();
                    		collision.GetComponent<HitScript>().AdditionalEffects(this.gameObject, this.targetCharater);

                        if (debugMode)
						{
                            print("伤害承受来源为：" + collision.gameObject.name);
						}

                        // The bounce uses the hit Character's Elasticity. Any exception from the
                        // call is caught and only logged.
                        if (collision.gameObject.tag=="JumpTread")
						{
                            try
							{
                                collision.GetComponent<HitScript>().JumpTread(this.targetCharater.Elasticity);
                            }
                            catch
							{
                                print("目标身上并没有Charater组件，应该是非角色单位");
							}
						}

                        // Damage is applied only when DangerCreateCondition holds, but AddHitEvent
                        // below runs either way.
                        if (DangerCreateCondition())
						{
                           //傷害數值計算方式

                            if (targetCharater.damageCountMode == DamageCountMode.Simple)
                            {
                                // Simple uses part 1 only. With parts 5, 3, 2 and DefendPoint 4,
                                // Simple gives 1 and Precision gives 6.
                                hurtPoint = collision.GetComponent<HitScript>().HitDamagePart1()- this.targetCharater.DefendPoint;
                            }
                            else if (targetCharater.damageCountMode == DamageCountMode.Precision)
                            {
                                hurtPoint = collision.GetComponent<HitScript>().HitDamagePart1() + collision.GetComponent<HitScript>().HitDamagePart2() + collision.GetComponent<HitScript>().HitDamagePart3()- this.targetCharater.DefendPoint;
                            }


							if (debugMode)
						    {
						 	    print("造成的伤害数值为：" + hurtPoint.ToString());
						    }

                            // Neither mode clamps the result, so parts summing to 3 against
                            // DefendPoint 4 pass -1 to Hurt.
                            CharacterHurtVaule characterHurtVaule = new CharacterHurtVaule();
                            characterHurtVaule.transformPosition = collision.transform;

                            targetCharater.Hurt(hurtPoint, characterHurtVaule);

                            //攻擊恢復延遲時間
                            RecoverAttackTime(collision);
                        }

                        AddHitEvent();
                    }
                }
                else
                {
                    FailHit(collision);
                }
            }
		}

	}

    protected virtual void AddHitEvent() 
    {
        
    }

    /// <summary>
    /// Runs only for hits flagged AttackMode_RecoverAttackFullTime. It adds 0.25 to AttackTimeCount
    /// while the count is below AttackCDTime + 0.25: with a CD of 2, a count of 2.1 becomes 2.35,
    /// but 2.3 stays. A container without BaseEnemyCharacterAI throws inside the try and is only
    /// logged.
    /// </summary>
    private void RecoverAttackTime(Collider2D collision)
    {
        if (collision.GetComponent<HitScript>().AttackMode_RecoverAttackFullTime)//浣熊跳躍到頭用
        {
            try
            {
                if (_container.GetComponent<BaseEnemyCharacterAI>().AttackTimeCount <
                    _container.GetComponent<BaseEnemyCharacterAI>().AttackCDTime + 0.25f)
                {
                    _container.GetComponent<BaseEnemyCharacterAI>().AttackTimeCount += 0.25f;
                }
            }
            catch
            {
                print("这个不是敌人");
            }
        }
    }

    /// <summary>
    /// Always true when the cooldown is off; otherwise it follows _isCanHurt.
    /// </summary>
    private bool HurtCDTimeCheck()
	{
        if (!isHaveHurtCD)
        {
            return true;
        }
        return _isCanHurt;
	}


    private void SetHurtCDTime()
    {
        if(isHaveHurtCD)
        {            
            _isCanHurt = false;
            // Invoke finds the method by name, so renaming HurtCDTimeReady stops the reset. The
            // delay is 0.001 seconds.
            Invoke("HurtCDTimeReady", 0.001f);
        }
    }


    private void HurtCDTimeReady()
    {
        _isCanHurt = true;

    }
    

    protected bool ResistCheck(Collider2D collision)  // 攻擊例外機制
	{
        //如果傷害者是踩踏攻擊
        if (collision.GetComponent<HitScript>().AttackMode_JumpTread)
        {
            //如果目標抵擋踩踏攻擊
            if (resistJumpTread == true)
            {
                return false;//使役者無法挨打
            }

            //如果傷害來源的頂部低於目標的頂部，則不挨打
            if ((collision.transform.position.y
                    + collision.GetComponent<BoxCollider2D>().offset.y
                    + collision.GetComponent<BoxCollider2D>().size.y / 2 - 1.4f)
                    <
                    (gameObject.transform.position.y
                    + gameObject.GetComponent<BoxCollider2D>().size.y / 2
                    + gameObject.GetComponent<BoxCollider2D>().offset.y))
			{
                // The attacker's BoxCollider2D top, lowered by 1.4, must reach the target's top:
                // an attacker at y 5 with size 2 gives 4.6, which passes against a target top of
                // 4.
                return false;
			}
			else
			{
                return true;
			}
        }

        //抵擋正面攻擊，除非攻擊可以破防
        if(resistFrontAttack && collision.GetComponent<HitScript>().AttackMode_BreakDefense == false)
		{
            // Tread attacks return before this check. A hit is blocked when the target faces its
            // source; equal x positions never block.
            if (gameObject.transform.position.x > collision.transform.position.x && targetCharater.transform.localScale.x < 0  //從傷害來源右方攻擊使役者，使役者朝左
                || gameObject.transform.position.x < collision.transform.position.x && targetCharater.transform.localScale.x > 0)//從傷害來源左方攻擊使役者，使役者朝右
            {
                return false;
            }
		}

        return true;
	}
    /// <summary>
    /// Raises both optional fail callbacks, then the HitScript's fail effect, sound and additional
    /// effects.
    /// </summary>
    private void FailHit(Collider2D collision)
    {
        FailEffect?.Invoke();
        FailEffectCollider2D?.Invoke(collision);
        collision.GetComponent<HitScript>().FailHitEffect(this.gameObject);
        collision.GetComponent<HitScript>().FailHitSound();
        collision.GetComponent<HitScript>().FailAdditionalEffects(this.gameObject, this.targetCharater);
    }
}
