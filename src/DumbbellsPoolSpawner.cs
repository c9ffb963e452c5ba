/*
 * Singleton spawner for dumbbells that loads its prefab list from Resources and fires from a
 * randomly chosen pool.
 */
using UnityEngine;

public class DumbbellsPoolSpawner : BasePoolSpawner<DumbbellsPool, BaseAmmo, DumbbellsPoolSpawner> {

    private void Awake() {
        // The asset must exist at this path as a PoolScriptableObject; otherwise objectPrefabs is
        // null when Start reads it.
        objectPrefabs = Resources.Load("Scriptable/AmmoPool/Dumbbells/DumbbellsPool") as PoolScriptableObject;
    }

    public override void Initialization() {
        print("执行了");
    }

    private void Update() {
        
    }

    public override void Spawn(int dirdection, CharacterItemManager characterItemManager, GameObject createObject) {
        int number = Random.Range(0, ammoPrefabs.Count);
        pools[number].Get(dirdection, characterItemManager, createObject);
    }

    public override void Spawn(int dirdection, CharacterItemManager characterItemManager, GameObject createObject, GameObject targetObject) {
        int number = Random.Range(0, ammoPrefabs.Count);
        // DumbbellsPool serves this call through BasePool's forwarding overload, which leaves out
        // targetObject.
        pools[number].Get(dirdection, characterItemManager, createObject, targetObject);
    }

    public override void Spawn() {
    }
}
