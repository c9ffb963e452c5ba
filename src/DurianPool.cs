/*
 * Pool of durian ammo. Get stores direction, item manager and spawn point, then the get callback
 * places the durian beside the spawn point, copies those values onto it and starts it. When each
 * durian is created it receives a deactivate action that releases that same durian back here.
 */
using UnityEngine;
using UnityEngine.Pool;

public class DurianPool : BasePool<BaseAmmo> {
    protected override void AwakePool() {
        Initialize(true);
    }

    protected override BaseAmmo OnCreatePoolItem() {
        BaseAmmo durian = base.OnCreatePoolItem();

        durian.SetDeactivateAction(a => {
            Release(durian);
        });

        return durian;
    }

    protected override void OnGetPoolItem(BaseAmmo ammo) {
        base.OnGetPoolItem(ammo);
        // Example: createObject at x 1 with scale x 1 puts the durian at x 2.5.
        ammo.transform.position = new Vector3(createObject.transform.position.x + 1.5f * createObject.transform.localScale.x, createObject.transform.position.y, createObject.transform.position.z);
        ammo.characterItemManager = characterItemManager;
        ammo.dirdection = dirdection;
        ammo.targetObject = targetObject;
        ammo.GetAmmoInitialize();
        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(ammo.baseWeaponScript.waveSound[0]);
        print("生成的时候执行");
    }

    protected override void OnReleasePoolItem(BaseAmmo ammo) {
        base.OnReleasePoolItem(ammo);
    }

    public override void SetPrefab(BaseAmmo prefab) {
        this.prefab = prefab;
    }

    public override void Get(int dirdection, CharacterItemManager characterItemManager, GameObject createObject) {
        // The fields must be stored before base.Get, because pool.Get calls OnGetPoolItem, which
        // reads them, before it returns.
        this.dirdection = dirdection;
        this.characterItemManager = characterItemManager;
        this.createObject = createObject;
        base.Get();
    }
}
