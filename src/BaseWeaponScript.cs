/*
 * Base class for weapons. It holds damage, durability, collider and effect/sound prefab data, and
 * offers virtual hooks for attacking, hit effects, hit sounds and the three damage parts that
 * subclasses override. Hit effects go through StrikeFXPlayCondition and then StrikeFXPlay, which
 * pick a hitEffects prefab and pass its animator controller and Light child to the pooled
 * StrikeFXPoolSpawner. The default damage parts each return 0 after invoking AddHitAction.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering.Universal;

public class BaseWeaponScript : MonoBehaviour
{
    /// <summary>
    /// Looked up with GetComponent on every access, not cached.
    /// </summary>
    protected SpriteRenderer spriteRenderer => GetComponent<SpriteRenderer>();

    [SerializeField] protected int _basedamage = 1;

    [SerializeField] protected Animator animator;

    protected AnimatorStateInfo animatorStateInfo;

    [SerializeField] protected BoxCollider2D[] boxCollider2D;

    [SerializeField] int _durability = 1;
    [SerializeField] int _maxDurability = 1;

    [SerializeField]
    public DamageCountMode damageCountMode;

    [SerializeField]
    public GameObject[] hitEffects;

    [SerializeField]
    public GameObject[] hitSound;

    [SerializeField]
    public GameObject[] waveSound;

    [SerializeField]
    public GameObject[] destorySound;

    public UnityAction AddHitAction;

    public UnityAction AddWaveAction;

    public int BaseDamage
    { get => _basedamage; set => _basedamage = value; }
    public int Durability
    { get => _durability; set => _durability = value; }
    public int MaxDurability
    { get => _maxDurability; set => _maxDurability = value; }

    public UnityAction SetImageAction;

    void Awake()
    {
        // Each weapon instance runs Initialization on the shared strike-effect pool when it wakes.
        Singleton<StrikeFXPoolSpawner>.Instance.Initialization();
    }

    public virtual void Attack()
    {
    }

    public virtual void AttackPress()
    { 
    }

    protected virtual void SetValue<T>(T t) 
    { 
    }

    public virtual void WeaponHit()
    {
    }

    public virtual void HitEffect(int hitID,GameObject WeaponGameObject,GameObject otherGameObject, HitScriptOption setHitScriptOption)
    {
        StrikeFXPlayCondition(hitID, WeaponGameObject, otherGameObject, setHitScriptOption);
    }

    protected virtual void StrikeFXPlayCondition(int hitID, GameObject WeaponGameObject, GameObject otherGameObject, HitScriptOption setHitScriptOption) 
    {
        print("播放特效：" + hitID);
        try
        {
            // With more than one prefab the hit ID selects the effect; with one, index 0 is used
            // whatever the ID. Any exception is swallowed here, so a failed effect never
            // interrupts the hit.
            if (hitEffects.Length > 1)
            {
                print("特定特效");
                StrikeFXPlay(hitID, WeaponGameObject, otherGameObject, setHitScriptOption);
            }
            else
            {
                print("默认特效");
                StrikeFXPlay(0, WeaponGameObject, otherGameObject, setHitScriptOption);
            }
        }
        catch { }
    }

    protected virtual void StrikeFXPlay(int hitID, GameObject WeaponGameObject, GameObject otherGameObject, HitScriptOption setHitScriptOption) 
    {
        print(hitEffects.Length + "");
        try 
        {
            // The same length test is repeated. If indexing by hitID or the Light lookup throws,
            // the catch retries with prefab 0, and a failure there propagates to
            // StrikeFXPlayCondition's empty catch.
            if (hitEffects.Length > 1)
            {
                print("特效指定");
                Singleton<StrikeFXPoolSpawner>.Instance.Spawn(hitEffects[hitID].GetComponent<Animator>().runtimeAnimatorController, gameObject, otherGameObject, setHitScriptOption, GetLight2D(hitEffects[hitID]));
            }
            else 
            {
                print("特效默认");
                Singleton<StrikeFXPoolSpawner>.Instance.Spawn(hitEffects[0].GetComponent<Animator>().runtimeAnimatorController, gameObject, otherGameObject, setHitScriptOption, GetLight2D(hitEffects[0]));
            }
        }
        catch 
        {
            print("特效异常");
            Singleton<StrikeFXPoolSpawner>.Instance.Spawn(hitEffects[0].GetComponent<Animator>().runtimeAnimatorController, gameObject, otherGameObject, setHitScriptOption, GetLight2D(hitEffects[0]));
        }
    }

    protected Light2D GetLight2D(GameObject gameObject) 
    {
        // Each effect prefab needs a direct child named Light with a Light2D; otherwise
        // Transform.Find returns null and this line throws.
        return gameObject.transform.Find("Light").GetComponent<Light2D>();
    }

    public virtual void HitSound(int hitID)
    { 
    }

    public virtual int HitDamagePart1(int hitID) 
    {
        // Default damage adds nothing but still fires AddHitAction, once for each part that is
        // called.
        AddHitActonFun();
        return 0;
    }
    public virtual int HitDamagePart2(int hitID) 
    {
        AddHitActonFun();
        return 0; 
    }
    public virtual int HitDamagePart3(int hitID) 
    {
        AddHitActonFun();
        return 0; 
    }

    protected void AddHitActonFun() 
    {
        AddHitAction?.Invoke();
    }

    public virtual void JumpTread(float hitSoundID)
    {

    }

    public virtual void CancelAllCollider() 
    {
        // Every entry must be assigned; a null element throws partway through and leaves the
        // earlier colliders already changed.
        for (int i = 0; i < boxCollider2D.Length; i++)
        {
            boxCollider2D[i].enabled = false;
        }
    }
    public virtual void ActiveAllCollider()
    {
        for (int i = 0; i < boxCollider2D.Length; i++)
        {
            boxCollider2D[i].enabled = true;
        }
    }

    protected virtual void SetImageAndAnimator() 
    {
        SetImageAction?.Invoke();
    }
}
