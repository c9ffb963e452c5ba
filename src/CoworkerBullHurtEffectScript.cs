using UnityEngine;

/// <summary>
/// Shows a guard-wave ripple whenever a hit fails to hurt the bull, except stomps and hits not
/// from the player.
/// </summary>
[RequireComponent(typeof(CharacterHurtScript))]
public class CoworkerBullHurtEffectScript : MonoBehaviour
{
    [SerializeField] Animator waveEffect;

    private void Start()
    {
        GetComponent<BaseHurtScript>().FailEffectCollider2D += EffectShow;
    }

    private void EffectShow(Collider2D collider2D)
    {
        if (!collider2D.GetComponent<HitScript>().AttackMode_JumpTread && collider2D.GetComponent<HitScript>().AttackTarget == AttackTarget.Player)
        {
            // Keeps the ripple's x and z and clamps the hit's y to the bull's box collider span,
            // offset included.
            waveEffect.transform.position = new Vector3(waveEffect.transform.position.x, Mathf.Clamp(collider2D.transform.position.y,transform.position.y - (GetComponent<BoxCollider2D>().size.y/2) + GetComponent<BoxCollider2D>().offset.y, transform.position.y + GetComponent<BoxCollider2D>().size.y/2 + GetComponent<BoxCollider2D>().offset.y),waveEffect.transform.position.z);
            print("执行动画抵挡");
            waveEffect.Play("GuardWave", 0, 0);
        }
    }
}
