/*
 * Pools the falling key effects. Get stores the type and source object before calling the base
 * Get, and OnGetPoolItem reads them to place the effect, pick its sprite and launch it. Each
 * created effect is wired to release itself back to this pool, and its velocity is zeroed on
 * release.
 */
using UnityEngine;

public class KeyparsDropEffectPool : BasePool<BaseEffectScript>
{
    protected override void AwakePool()
    {
        Initialize(true);
    }

    protected override BaseEffectScript OnCreatePoolItem()
    {
        BaseEffectScript effect = base.OnCreatePoolItem();
        effect.SetDeactivateAction(a => { Release(effect); });
        return effect;
    }

    protected override void OnGetPoolItem(BaseEffectScript effect)
    {
        base.OnGetPoolItem(effect);

        // The effect appears 1.5 units ahead along the source's facing scale: a source at x 4 with
        // scale x -1 gives x 2.5.
        effect.transform.position = new Vector3((createObject.transform.position.x + 1.5f * createObject.transform.localScale.x), createObject.transform.position.y, createObject.transform.position.z);
        effect.SetSprite(type);
        // Integer Random.Range gives x from -10 to 9 and y from 10 to 19.
        effect.SetRigidbody2DVelocity(Random.Range(-10, 10), Random.Range(10, 20));

        print("生成的时候执行");
    }

    protected override void OnReleasePoolItem(BaseEffectScript effect)
    {
        effect.SetRigidbody2DVelocity(0, 0);
        base.OnReleasePoolItem(effect);
    }

    public override void SetPrefab(BaseEffectScript prefab)
    {
        this.prefab = prefab;
    }

    public override void Get(int type, GameObject createObject)
    {
        this.createObject = createObject;
        this.type = type;
        base.Get();
    }
}
