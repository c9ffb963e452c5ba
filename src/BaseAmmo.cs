using System;
using UnityEngine;

/// <summary>
/// Base for thrown props (books, dumbbells, durians, mug cups, the owl's bucket, coffee drops). The
/// pools fill in direction, owner and target before GetAmmoInitialize, and hand in their release
/// callback through SetDeactivateAction. The virtuals do nothing here unless a subclass overrides
/// them; WallAheadCheck is the shared wall probe.
/// </summary>
public class BaseAmmo : MonoBehaviour
{
    [SerializeField] protected Rigidbody2D rigidbody2D;

    [SerializeField] protected BoxCollider2D boxCollider2D;

    [SerializeField] protected Animator animator;

    [SerializeField] protected float moveSpeed;

    /// <summary>
    /// Layers that count as a wall for WallAheadCheck.
    /// </summary>
    [SerializeField] protected LayerMask groundLayer;

    /// <summary>
    /// Facing of the thrower: 1 right, -1 left.
    /// </summary>
    public int dirdection;

    public CharacterItemManager characterItemManager;

    public GameObject targetObject;

    [SerializeField] public BaseWeaponScript baseWeaponScript;

    /// <summary>
    /// Stored for subclasses; this class never invokes it.
    /// </summary>
    protected Action<BaseAmmo> deactivateAction;

    virtual protected void OnDisable()
    {
    }

    virtual public void GetAmmoInitialize()
    {
    }

    virtual public void SetDeactivateAction(Action<BaseAmmo> deactivateAction)
    {
        this.deactivateAction = deactivateAction;
    }

    virtual public void HurtCollider()
    {
    }

    virtual public void HurtCollider(GameObject otherGameObject)
    {
    }

    virtual public void PlayerHitDestorySound()
    {
    }

    /// <summary>
    /// Casts from the centre along dirdection over half the box width plus 0.1, against
    /// groundLayer, so it finds a wall the prop is touching or about to touch.
    /// </summary>
    virtual protected bool WallAheadCheck()
    {
        Vector2 direction = Vector2.right * dirdection;
        float distance = boxCollider2D.size.x / 2 + 0.1f;
        RaycastHit2D raycastHit2D = Physics2D.Raycast(transform.position, direction, distance, groundLayer);
        return raycastHit2D.collider != null;
    }
}
