/*
 * A thrown dumbbell that slides in its facing direction until a ground-layer ray finds a wall just
 * ahead. It then stops, plays its drop animation and returns itself to its pool five seconds later
 * through the deactivate action. When its hurt trigger hits a HitScript, RelaseHurtCollider
 * bounces it back and retargets it at the player. Disabling it on release resets what the hit and
 * the bounce-back changed, so a reused dumbbell starts again as it first did.
 */
using UnityEngine;

public class DumbbellsAmmo : BaseAmmo {
    public override void GetAmmoInitialize() {
        // Example: dirdection 1 gives an x speed of 2 and flips the sprite holder to scale x -1;
        // vertical speed is kept.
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
        // The ray starts one box width ahead and below centre and is cast back toward the dumbbell
        // for half a box width. Example: a 1 by 1 box at (0,0) with dirdection 1 casts from (1,
        // -0.4) leftward to x 0.5. Raycast normalises the direction, so only distance sets the
        // length.
        Vector2 footPosition = new Vector2(transform.position.x + boxCollider2D.size.x * dirdection, transform.position.y - boxCollider2D.size.y / 2.5f);
        Vector2 direction = Vector2.left * boxCollider2D.size.x / 2 * dirdection;
        float distance = boxCollider2D.size.x / 2;
        Debug.DrawRay(footPosition, direction, Color.red);
        RaycastHit2D raycastHit2D = Physics2D.Raycast(footPosition, direction, distance, groundLayer);

        if(( collider2D = raycastHit2D.collider ) != null) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// This runs when the pool's release deactivates the object, so the reset is done before the
    /// next Get.
    /// </summary>
    protected override void OnDisable() {
        RecoverHurtCollider();
    }

    private System.Action<BaseAmmo> deactivateAction;

    [SerializeField]
    private RuntimeAnimatorController[] runtimeAnimatorController;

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
        baseWeaponScript.BaseDamage = 1;
        ChangedSetAmmoHurtScript(AttackTarget.Enemy);
        animator.runtimeAnimatorController = runtimeAnimatorController[0];
        _hurtCollider.SetActive(true);
        _hurtCollider.GetComponent<DumbbellsAmmoHurtScript>().isTriggered = false;

    }

    public override void HurtCollider() {

        // Cancelling first makes a repeat call restart the five-second timer instead of queueing a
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

    public void RelaseHurtCollider() {
        GetComponent<Rigidbody2D>().velocity = new Vector2(2 * -dirdection, 10);
        ChangedSetAmmoHurtScript(AttackTarget.Player);
        _hurtCollider.SetActive(false);
        animator.runtimeAnimatorController = runtimeAnimatorController[1];
    }

    public override void PlayerHitDestorySound() {
        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(baseWeaponScript.destorySound[0]);
        // This value stays until RecoverHurtCollider sets BaseDamage back to 1 on release.
        baseWeaponScript.BaseDamage = 888;
    }

    private void ChangedSetAmmoHurtScript(AttackTarget attackTarget) {
        _ammoHurtScript.AttackTarget = attackTarget;
    }

    [SerializeField]
    private HitScript _ammoHurtScript;

    [SerializeField]
    private GameObject _hurtCollider;
    private void ReleaseObj() {
        deactivateAction?.Invoke(this);
    }
}
