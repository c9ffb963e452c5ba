/*
 * Pool of mug ammo aimed at a target. Only the four-argument Get stores direction, item manager,
 * spawn point and target before taking an item, and the get callback places the mug beside the
 * spawn point and launches it.
 */
using UnityEngine;
using UnityEngine.Pool;

public class MugCupPool : BasePool<BaseAmmo> {
    protected override void AwakePool() {
        Initialize(true);
    }

    protected override BaseAmmo OnCreatePoolItem() {
        BaseAmmo mugCup = base.OnCreatePoolItem();

        mugCup.SetDeactivateAction(a => {
            Release(mugCup);
        });

        return mugCup;
    }

    protected override void OnGetPoolItem(BaseAmmo ammo) {
        base.OnGetPoolItem(ammo);
        // Example: createObject at x 2 with scale x 1 puts the mug at x 3.5.
        ammo.transform.position = new Vector3(createObject.transform.position.x + 1.5f * createObject.transform.localScale.x, createObject.transform.position.y, createObject.transform.position.z);
        ammo.characterItemManager = characterItemManager;
        ammo.dirdection = dirdection;
        ammo.targetObject = targetObject;
        ammo.GetAmmoInitialize();
        Singleton<SoundEffectManager>.Instance.PlaySoundEffect(ammo.baseWeaponScript.waveSound[0]);
    }

    protected override void OnReleasePoolItem(BaseAmmo ammo) {
        base.OnReleasePoolItem(ammo);
        
    }

    public override void SetPrefab(BaseAmmo prefab) {
        this.prefab = prefab;
    }

    public override void Get(int dirdection, CharacterItemManager characterItemManager, GameObject createObject, GameObject targetObject) {
        this.dirdection = dirdection;
        this.characterItemManager = characterItemManager;
        this.createObject = createObject;
        // targetObject must be set before base.Get, since MugCupAmmo reads it in GetAmmoInitialize
        // during that call.
        this.targetObject = targetObject;
        base.Get();
    }
}
