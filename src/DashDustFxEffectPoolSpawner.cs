/*
 * Singleton spawner for dash dust effects. It loads its prefab list from Resources and spawns only
 * from the first pool, with the effect placed and scaled like createObject.
 */
using UnityEngine;

public class DashDustFxEffectPoolSpawner : BasePoolSpawner<NormalFxEffectPool, BaseFXEffect, DashDustFxEffectPoolSpawner> {

    private void Awake() {
        objectPrefabs = Resources.Load("Scriptable/FXPool/DashDust/DashDustPool") as PoolScriptableObject;
    }

    public override void Initialization() {
        print("执行了");
    }

    private void Update() {
        
    }

    public override void Spawn(int dirdection, GameObject createObject) {
        pools[0].Get(dirdection, createObject);
    }
}
