/*
 * Represents a pooled falling key. SetSprite shows the chosen sprite and schedules ReleaseObj two
 * seconds later, which passes the effect to the deactivate action set by the pool.
 */
using UnityEngine;

public class KeyparsDropEffectScript : BaseEffectScript
{
    [SerializeField]
    private Sprite[] sprite;

    [SerializeField]
    private SpriteRenderer spriteRenderer;

    [SerializeField]
    private new Rigidbody2D rigidbody2D;

    public override void SetSprite(int v)
    {
        // v must index the sprite array, so types 0 to 4 from the keyboard need at least five
        // entries.
        spriteRenderer.sprite = sprite[v];
        Invoke("ReleaseObj", 2.0f);
    }

    public override void SetRigidbody2DVelocity(int vX, int vY)
    {
        rigidbody2D.velocity = new Vector2(vX, vY);
    }

    private void ReleaseObj()
    {
        deactivateAction(this);
    }
}
