/*
 * Acts as a stomp hitbox. Its first collider is enabled only while the character is alive and
 * falling faster than 0.5 units per second. A hit plays the hit sound and deals 1 damage, and
 * JumpTread bounces the body upward.
 */
using UnityEngine;

public class JumpTreadWeaponScript : BaseWeaponScript
{
    [SerializeField]
    private Rigidbody2D rigidbody2D;

    [SerializeField]
    private SolratroAdventure.Character character;

    public override int HitDamagePart1(int hitID)
    {
        SoundEffectManager.Instance.PlaySoundEffect(hitSound[hitID]);
        return 1;
    }

    public override void JumpTread(float jumpTreadForce)
    {
        // Only the vertical speed is replaced: a velocity of (3, -8) with force 12 becomes (3,
        // 12).
        rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, jumpTreadForce);
    }

    private void Update()
    {
        if (character.Life)
        {
            if (rigidbody2D.velocity.y < -0.5f)
            {
                boxCollider2D[0].enabled = true;
            }
            else
            {
                boxCollider2D[0].enabled = false;
            }
        }
        else
        {
            boxCollider2D[0].enabled = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        print("踩踏进入目标物体" + collision.name);
    }
}
