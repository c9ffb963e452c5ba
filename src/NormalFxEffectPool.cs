/*
 * Pool of visual effects that appear at createObject's position with its scale copied, so they
 * face the same way. Each effect releases itself back here through a deactivate action set when it
 * is created.
 */
using UnityEngine;
using UnityEngine.Pool;

public class NormalFxEffectPool : BasePool<BaseFXEffect> {
    protected override void AwakePool() {
        Initialize(true);
    }

    protected override BaseFXEffect OnCreatePoolItem() {
        BaseFXEffect fx = base.OnCreatePoolItem();

        fx.SetDeactivateAction(a => {
            Release(fx);
        });

        return fx;
    }

    protected override void OnGetPoolItem(BaseFXEffect fx) {
        base.OnGetPoolItem(fx);
        fx.transform.position = new Vector3(createObject.transform.position.x, createObject.transform.position.y, createObject.transform.position.z);
        fx.transform.localScale = createObject.transform.localScale;
    }

    protected override void OnReleasePoolItem(BaseFXEffect fx) {
        base.OnReleasePoolItem(fx);
        
    }

    public override void SetPrefab(BaseFXEffect prefab) {
        this.prefab = prefab;
    }

    public override void Get(int dirdection, GameObject createObject) {
        // The arguments are stored before base.Get because the get callback reads createObject
        // during pool.Get.
        this.dirdection = dirdection;
        this.createObject = createObject;
        base.Get();
    }
}
