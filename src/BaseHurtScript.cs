/*
 * Base for hurt receivers: subclasses override SetContainer to point _container at their owner's
 * transform. DangerCreateCondition decides whether a hit deals damage.
 */
using SolratroAdventure;
using UnityEngine;
using UnityEngine.Events;

public class BaseHurtScript : MonoBehaviour
{
    [SerializeField]
    protected Transform _container;

    public HurtType hurtType;       // 傷害類型


    public UnityAction FailEffect; // 攻擊爆點特效
    public UnityAction<Collider2D> FailEffectCollider2D; // 攻擊爆點特效


    virtual protected void SetContainer()
    {
        _container = null;
    }

	public Transform GetContainer()
	{
        return this._container;
	}

	/// <summary>
	/// Any hurtType other than NoDamageCreat counts as damaging.
	/// </summary>
	virtual protected bool DangerCreateCondition()
	{
		if (hurtType != HurtType.NoDamageCreat)
		{
            return true;
		}
            return false;
	}

}
