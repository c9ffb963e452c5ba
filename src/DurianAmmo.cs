/*
 * A thrown durian that moves like the dumbbell: it slides in its facing direction until a
 * ground-layer ray finds a wall ahead, then stops, drops and releases itself to its pool after
 * five seconds. Disabling it on release restores speed, gravity, box collider, Move animation and
 * weapon colliders. It has no bounce-back or retargeting.
 */
using UnityEngine;

public class DurianAmmo : BaseAmmo {
    public override void GetAmmoInitialize() {
        GetComponent<Rigidbody2D>().velocity = new Vector2(2 * dirdection, GetComponent<Rigidbody2D>().velocity.y);
        animator.transform.localScale = new Vector3(-dirdection, 1, 1);
    }

    private void OnCollisionEnter2D(Collision2D collision) {

    }

    [SerializeField]
    Collider2D collider2D;

    private void Update() {
        // Once stopped (its box off until the pool resets it) the wall is not checked again, so
        // the release timer runs out.
        if (boxCollider2D.enabled && WallAheadCheck()) {
            HurtCollider();
        }
    }

    protected override bool WallAheadCheck() {
        // The ray starts one box width ahead and below centre and is cast back toward the durian
        // for half a box width; only distance sets the length.
        Vector2 footPosition = new Vector2(transform.position.x + boxCollider2D.size.x * dirdection, transform.position.y - boxCollider2D.size.y / 2.5f);
        Vector2 direction = Vector2.left * boxCollider2D.size.x / 2 * dirdection;
        float distance = boxCollider2D.size.x / 2;
        Debug.DrawRay(footPosition, direction, Color.red);
        RaycastHit2D raycastHit2D = Physics2D.Raycast(footPosition, direction, distance, groundLayer);

        if ((collider2D = raycastHit2D.collider) != null) {
            return true;
        } else {
            return false;
        }
    }

    protected override void OnDisable() {
        RecoverHurtCollider();
    }

    private System.Action<BaseAmmo> deactivateAction;

    public override void SetDeactivateAction(System.Action<BaseAmmo> deactivateAction) {
        this.deactivateAction = deactivateAction;
    }
    /// <summary>
    /// 恢复碰撞体
    /// </summary>
    public void RecoverHurtCollider() {
        rigidbody2D.velocity = new Vector2(0, 0);
        rigidbody2D.gravityScale = 5;
        boxCollider2D.enabled = true;
        animator.Play("Move");
        baseWeaponScript.ActiveAllCollider();
    }

    public override void HurtCollider() {

        // Cancelling first lets a repeat call restart the five-second timer rather than add a
        // second release.
        CancelInvoke("ReleaseObj");
        base.HurtCollider();
        boxCollider2D.enabled = false;
        rigidbody2D.velocity = new Vector2(0, 0);
        rigidbody2D.gravityScale = 0;
        animator.Play("Drop");
        baseWeaponScript.CancelAllCollider();
        Invoke("ReleaseObj", 5);
    }

    public override void PlayerHitDestorySound() {
        
    }

    private void ReleaseObj() {
        // There is no null check here, so SetDeactivateAction must have run first; DurianPool
        // calls it when it creates each item.
        deactivateAction.Invoke(this);
    }
}
