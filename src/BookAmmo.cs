/*
 * Thrown book projectile that flies straight at moveSpeed in its direction. While it stays in
 * contact with something and a wall is ahead, HurtCollider drops it into a falling, flashing state
 * with its colliders off. Two seconds later it hands itself back through the stored deactivate
 * action. OnDisable restores the flying setup, so a reused book starts moving again.
 */
using UnityEngine;
using System;

public class BookAmmo : BaseAmmo
{
    /// <summary>
    /// 释放弹药方法
    /// </summary>
    Action<BaseAmmo> deactivateAction;

    public override void GetAmmoInitialize()
    {
        rigidbody2D.velocity = new Vector2(moveSpeed * dirdection, rigidbody2D.velocity.y);
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        if (WallAheadCheck())
            HurtCollider();
    }

    protected override void OnDisable()
    {
        RecoverHurtCollider();
    }

    public override void SetDeactivateAction(Action<BaseAmmo> deactivateAction)
    {
        this.deactivateAction = deactivateAction;
    }

    /// <summary>
    /// 回收碰撞器
    /// </summary>
    public void RecoverHurtCollider()
    {
        rigidbody2D.velocity = new Vector2(0, 0);
        rigidbody2D.gravityScale = 0;
        boxCollider2D.enabled = true;
        animator.Play("Move");
        animator.SetBool("isFlash", false);
        baseWeaponScript.ActiveAllCollider();
    }

    public override void HurtCollider()
    {
        CancelInvoke("ReleaseObj");
        base.HurtCollider();
        boxCollider2D.enabled = false;
        // Bounces back against its travel direction at half speed: moveSpeed 8 and dirdection 1
        // give velocity (-4, 10), then it falls under gravity scale 3.
        rigidbody2D.velocity = new Vector2(moveSpeed / 2 * -dirdection, 10);
        rigidbody2D.gravityScale = 3;
        animator.Play("Drop");
        animator.SetBool("isFlash", true);
        baseWeaponScript.CancelAllCollider();
        // ReleaseObj calls deactivateAction, which SetDeactivateAction must have set first; the
        // CancelInvoke above stops a repeat hit from queueing a second release.
        Invoke("ReleaseObj", 2);
    }

    private void ReleaseObj()
    {
        deactivateAction(this);
    }
}
