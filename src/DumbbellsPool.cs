/*
 * Pool of dumbbell ammo. The spawner's Get stores direction, item manager and spawn point, then
 * the get callback places the dumbbell beside the spawn point and starts it. When each dumbbell is
 * created it receives a deactivate action that releases it back here.
 */
using UnityEngine;
using UnityEngine.Pool;

public class DumbbellsPool : BasePool<BaseAmmo> {
    protected override void AwakePool() {
        Initialize(true);
    }

    protected override BaseAmmo OnCreatePoolItem() {
        BaseAmmo dumbbell = base.OnCreatePoolItem();

        dumbbell.SetDeactivateAction(a => {
            Release(dumbbell);
        });

        return dumbbell;
    }

    protected override void OnGetPoolItem(BaseAmmo ammo) {
        base.OnGetPoolItem(ammo);
        // The dumbbell appears 1.5 units ahead along createObject's scale x. Example: at x 2 with
        // scale x -1 it appears at x 0.5.
        ammo.transform.position = new Vector3(createObject.transform.position.x + 1.5f * createObject.transform.localScale.x, createObject.transform.position.y, createObject.transform.position.z);
        ammo.characterItemManager = characterItemManager;
        ammo.dirdection = dirdection;
        // This pool's Get does not set targetObject, so the field's current value is passed on.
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
        this.dirdection = dirdection;
        this.characterItemManager = characterItemManager;
        this.createObject = createObject;
        base.Get();
    }
}
