/*
 * A mug thrown in an arc toward targetObject, with a horizontal force taken from the distance to
 * the target and a fixed upward force. When it touches an object on layer 3 it stops, drops and
 * releases itself to its pool after five seconds. Disabling it on release restores its physics and
 * colliders.
 */
using UnityEngine;

public class MugCupAmmo : BaseAmmo {
    public override void GetAmmoInitialize() {
        // The x force is kept at -10 or more when facing right and at 10 or less otherwise; y is
        // always 800.
        GetComponent<Rigidbody2D>().AddForce(new Vector2(dirdection > 0 ? Mathf.Max(ThrowCupForce(), -10) : Mathf.Min(10, ThrowCupForce()), 800));
    }

    private float ThrowCupForce() {
        // This works out to 66·dx + 2·|dx|·dy, where dx = target x − mug x and dy = mug y − target
        // y. Example: a target 3 to the right and 1 lower gives 198 + 6 = 204.
        return ((targetObject.transform.position.x - transform.position.x) * 66) + -(targetObject.transform.position.x - transform.position.x) * (transform.position.y - targetObject.transform.position.y) * 2 * ((transform.position.x - targetObject.transform.position.x) <= 0 ? -1 : 1);
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        if(collision.gameObject.layer == 3) {
            HurtCollider();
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
        // Cancelling first lets a repeat landing restart the five-second timer rather than queue a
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
        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(baseWeaponScript.destorySound[0]);
    }

    private void ReleaseObj() {
        deactivateAction.Invoke(this);
    }
}
