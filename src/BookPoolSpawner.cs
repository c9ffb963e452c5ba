/*
 * Singleton spawner for book ammo: it loads its prefab list from Resources in Awake and, on Spawn,
 * fires from a randomly chosen pool.
 */
using UnityEngine;

public class BookPoolSpawner : BasePoolSpawner<BookPool, BaseAmmo, BookPoolSpawner> {

    private void Awake() {
        objectPrefabs = Resources.Load("Scriptable/AmmoPool/Book/BookPool") as PoolScriptableObject;
    }

    public override void Initialization() {
        print("执行了");
    }

    private void Update() {
        
    }

    public override void Spawn(int dirdection, CharacterItemManager characterItemManager, GameObject createObject) {
        // Integer Random.Range excludes the upper bound, giving 0 to Count - 1; at least one
        // prefab must have loaded.
        int number = Random.Range(0, ammoPrefabs.Count);
        pools[number].Get(dirdection, characterItemManager, createObject);
    }

    public override void Spawn() {
    }


}
