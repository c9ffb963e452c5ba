/*
 * Object pool for book ammo that sets up each book as it is handed out. Get stores the direction,
 * owner item manager and spawning object, then calls base.Get. OnGetPoolItem reads those stored
 * values to place the book, copy them onto it, start its motion and play the throw sound. Each
 * created book gets a deactivate action that releases it back into this pool.
 */
using UnityEngine;

public class BookPool : BasePool<BaseAmmo>
{
    protected override void AwakePool()
    {
        Initialize(true);
    }

    protected override BaseAmmo OnCreatePoolItem()
    {
        BaseAmmo book = base.OnCreatePoolItem();
        book.SetDeactivateAction((BaseAmmo a) =>
        {
            Release(book);
        });
        return book;
    }

    protected override void OnGetPoolItem(BaseAmmo ammo)
    {
        base.OnGetPoolItem(ammo);
        // Spawns 1.5 units ahead of the creator along its facing: localScale.x of -1 at x 10 gives
        // x 8.5.
        ammo.transform.position = new Vector3(createObject.transform.position.x + 1.5f * createObject.transform.localScale.x,
            createObject.transform.position.y, createObject.transform.position.z);
        ammo.characterItemManager = characterItemManager;
        ammo.dirdection = dirdection;
        ammo.GetAmmoInitialize();
        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(ammo.baseWeaponScript.waveSound[0]);
        print("生成的时候执行");
   }

    protected override void OnReleasePoolItem(BaseAmmo ammo)
    {
        base.OnReleasePoolItem(ammo);
    }

    public override void SetPrefab(BaseAmmo prefab)
    {
        this.prefab = prefab;
    }

    public override void Get(int dirdection, CharacterItemManager characterItemManager, GameObject createObject)
    {
        // OnGetPoolItem reads these fields, so every book takes the values from the latest Get
        // call.
        this.dirdection = dirdection;
        this.characterItemManager = characterItemManager;
        this.createObject = createObject;
        base.Get();
    }
}
