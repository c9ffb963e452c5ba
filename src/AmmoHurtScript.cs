/*
 * Projectile hit detection. When the trigger touches an object with a matching HitScript, it plays
 * that object's hit effect and sound. It then reports the hit to the owning BaseAmmo twice, first
 * without and then with the struck object, and finally plays the ammo's destroy sound.
 */
using UnityEngine;

public class AmmoHurtScript : BaseHurtScript
{

    [SerializeField] protected BaseAmmo baseAmmo;
    [SerializeField] protected AttackTarget attackTarget;
    public AttackTarget AttackTarget { get => attackTarget; set => attackTarget = value; }
    // Start is called before the first frame update
    void Start()
    {
        SetContainer();
    }


    /// <summary>
    /// Fills _container from baseAmmo only while it is still null, so a container set earlier is
    /// kept.
    /// </summary>
    protected override void SetContainer()
    {
        try
        {
            if (_container == null)
            {
                _container = baseAmmo.transform;
            }
        }
        catch
        {

        }
    }

    //碰撞检测
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<HitScript>() != null )
        {
            
            if(ColliderCheckCondition(collision))
            {
                collision.GetComponent<HitScript>().HitEffect(this.gameObject);
                collision.GetComponent<HitScript>().HitSound();
                baseAmmo.HurtCollider();
                baseAmmo.HurtCollider(collision.gameObject);
                baseAmmo.PlayerHitDestorySound();
            }
        }
    }

    virtual protected bool ColliderCheckCondition(Collider2D collision)
    {
        // && binds before ||, so a HitScript targeting All passes even on objects tagged
        // JumpTread; any other target must equal this script's attackTarget on an object not
        // tagged JumpTread.
        if(collision.gameObject.tag != "JumpTread" && collision.GetComponent<HitScript>().AttackTarget == attackTarget || collision.GetComponent<HitScript>().AttackTarget == AttackTarget.All)
        {

        
            return true;

        }
        return false;
    }
}
