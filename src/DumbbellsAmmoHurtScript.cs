/*
 * Hurt trigger of a dumbbell that reacts only to the first qualifying HitScript per activation: it
 * applies the hit and the sound, then sends the dumbbell back.
 */
using UnityEngine;

public class DumbbellsAmmoHurtScript : AmmoHurtScript {
    [SerializeField]
    public bool isTriggered;

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.GetComponent<HitScript>() != null && ColliderCheckCondition(collision)) {
            collision.GetComponent<HitScript>().HitEffect(this.gameObject);
            collision.GetComponent<HitScript>().HitSound();
            ((DumbbellsAmmo)baseAmmo).RelaseHurtCollider();
            baseAmmo.PlayerHitDestorySound();
        }
    }

    protected override bool ColliderCheckCondition(Collider2D collision) {
        // isTriggered is tested first, so once it is set the base check is skipped;
        // DumbbellsAmmo.RecoverHurtCollider clears it when the dumbbell is released.
        if (!isTriggered && base.ColliderCheckCondition(collision)) {
            isTriggered = true;
            return true;
        }

        return false;
    }
}
