/*
 * Base class for effect objects. Every hook is an empty virtual method for subclasses to fill in,
 * and SetDeactivateAction only stores its callback in a protected field.
 */
using System;
using UnityEngine;

public class BaseEffectScript: MonoBehaviour
{
    /// <summary>
    /// Set only through SetDeactivateAction. Nothing in this class invokes it.
    /// </summary>
    protected Action<BaseEffectScript> deactivateAction;

    private void OnTriggerEnter(Collider other)
    {
    }

    virtual protected void OnDisable()
    {
    }

    virtual public void GetAmmoInitialize()
    {
    }

    virtual public void SetDeactivateAction(Action<BaseEffectScript> deactivateAction)
    {
        this.deactivateAction = deactivateAction;
    }

    virtual public void HurtCollider()
    {
        
    }

    virtual public void PlayerHitDestorySound()
    {
        
    }

    virtual public void SetSprite(int v)
    {
        
    }
    virtual public void SetRigidbody2DVelocity(int vX,int vY)
    {

    }
}
